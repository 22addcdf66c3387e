/*
 * Dispatch interface for a clock on/off event sent to HashAndSign2, carrying terminal, operator
 * and transaction details, the ClockingType and four VAT rates.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("28FBD2DE-5197-4FE5-A189-22245C8E0116")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IClockOnOffEvent
    {
        /// <summary>
        /// Ids 1 to 3 put Object's Equals, GetHashCode and ToString on the dispatch surface so
        /// late-bound clients can call them; the event's own properties start at 4.
        /// </summary>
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
        string OperatorId { get; set; }
        [DispId(8)]
        int TransactionNumber { get; set; }
        [DispId(9)]
        DateTime TransactionDateTime { get; set; }
        [DispId(10)]
        ClockingTypes ClockingType { get; set; }
        [DispId(11)]
        float VatRateA { get; set; }
        [DispId(12)]
        float VatRateB { get; set; }
        [DispId(13)]
        float VatRateC { get; set; }
        [DispId(14)]
        float VatRateD { get; set; }
        /// <summary>
        /// The rates can be reached in three ways: through the VatRateA to VatRateD properties, by
        /// VatRates value through GetVatRate and SetVatRate, or all four at once with SetVatRates
        /// in A, B, C, D order.
        /// </summary>
        [DispId(15)]
        float GetVatRate(VatRates VAT);
        [DispId(16)]
        void SetVatRate(VatRates VAT, float Rate);
        [DispId(17)]
        void SetVatRates(float VatRateA, float VatRateB, float VatRateC, float VatRateD);
        [DispId(18)]
        string OperatorName { get; set; }
    }
}
