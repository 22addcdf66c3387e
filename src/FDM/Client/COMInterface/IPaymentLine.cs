/*
 * Dispatch interface for one payment line: an id, a name, a PaymentTypes value, a quantity, the
 * paid amount, a foreign-currency amount with its ISO code, and a reference.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("05159B3A-ED69-43D4-B711-7050FA37C0B9")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IPaymentLine
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        string PaymentId { get; set; }
        [DispId(5)]
        string PaymentName { get; set; }
        [DispId(6)]
        PaymentTypes PaymentType { get; set; }
        [DispId(7)]
        int Quantity { get; set; }
        /// <summary>
        /// Both amounts cross COM as CURRENCY, a 64-bit integer scaled by 10,000, so values keep at
        /// most four decimal places.
        /// </summary>
        [DispId(8)]
        decimal PayAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(9)]
        decimal ForeignCurrencyAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(10)]
        string ForeignCurrencyISO { get; set; }
        [DispId(11)]
        string Reference { get; set; }
    }
}
