/*
 * Dispatch interface for one discount line with an id, a name, a DiscountTypes value, an integer
 * grouping and an amount.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("D5D74843-0013-4857-AF06-7B0C5220807C")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDiscountLine
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        string DiscountId { get; set; }
        [DispId(5)]
        string DiscountName { get; set; }
        [DispId(6)]
        DiscountTypes DiscountType { get; set; }
        [DispId(7)]
        int DiscountGrouping { get; set; }
        /// <summary>
        /// The amount crosses COM as CURRENCY, a 64-bit integer scaled by 10,000, so it keeps only
        /// four decimal places and stays within about ±922 trillion.
        /// </summary>
        [DispId(8)]
        decimal DiscountAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
    }
}
