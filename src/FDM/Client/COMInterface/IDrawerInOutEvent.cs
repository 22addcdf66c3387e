/*
 * Dispatch interface for a drawer in/out event passed to DrawerInOut and BeginDrawerInOut. It
 * names the terminal, operator, drawer and payment method, and carries the amount along with a
 * foreign-currency amount and its ISO code.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("799CF175-934C-4E22-B828-1F5BA33ECE9A")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDrawerInOutEvent
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        string POSSerialNumber { get; set; }
        [DispId(5)]
        string TerminalId { get; set; }
        [DispId(6)]
        string TerminalName { get; set; }
        [DispId(7)]
        DateTime TerminalDateTime { get; set; }
        [DispId(8)]
        string OperatorId { get; set; }
        [DispId(9)]
        string OperatorName { get; set; }
        [DispId(10)]
        string DrawerId { get; set; }
        [DispId(11)]
        string DrawerName { get; set; }
        [DispId(12)]
        string PaymentId { get; set; }
        [DispId(13)]
        string PaymentName { get; set; }
        /// <summary>
        /// Unlike the line interfaces, Amount and ForeignCurrencyAmount carry no CURRENCY
        /// marshaling attribute, so they use the interop default for decimal.
        /// </summary>
        [DispId(14)]
        decimal Amount { get; set; }
        [DispId(15)]
        decimal ForeignCurrencyAmount { get; set; }
        [DispId(16)]
        string ForeignCurrencyISO { get; set; }
        [DispId(17)]
        bool IsOverwrite { get; set; }
    }
}
