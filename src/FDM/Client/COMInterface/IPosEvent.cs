/*
 * Declares the late-bound COM dispatch interface for a POS event: its identifying fields,
 * transaction flags, the four VAT rates A to D, and its product and payment line collections. The
 * attributes hide it from editors and designers, and COM clients reach each member through its
 * dispatch id.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
    [Guid("F29EA19E-0BD8-4C1B-8CAC-B80EF99F9093")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPosEvent
    {
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();
        [DispId(18)] float GetVatRate(VatRates VAT);
        [DispId(19)] void SetVatRate(VatRates VAT, float Rate);
        [DispId(20)] void SetVatRates(float VatRateA, float VatRateB, float VatRateC, float VatRateD);

        #endregion
        #region Properties

        [DispId( 4)] string POSSerialNumber { get; set; }
        [DispId( 5)] string TerminalId { get; set; }
        [DispId( 6)] string TerminalName { get; set; }
        [DispId( 7)] string OperatorId { get; set; }
        [DispId( 8)] int TransactionNumber { get; set; }
        [DispId( 9)] DateTime TransactionDateTime { get; set; }
        [DispId(10)] bool IsTrainingMode { get; set; }
        [DispId(11)] bool IsFinalized { get; set; }
        [DispId(12)] bool IsRefund { get; set; }
        [DispId(13)] bool DrawerOpen { get; set; }
        [DispId(14)] float VatRateA { get; set; }
        [DispId(15)] float VatRateB { get; set; }
        [DispId(16)] float VatRateC { get; set; }
        /// <summary>
        /// Products and Payments are get-only here, so COM callers change lines through each
        /// collection's own Add and Remove instead of replacing the collection.
        /// </summary>
        [DispId(21)] ProductLines Products { get; }
        [DispId(22)] PaymentLines Payments { get; }
        [DispId(23)] string OperatorName { get; set; }
        [DispId(24)] string Reference { get; set; }
        [DispId(25)] string InvoiceNumber { get; set; }
        [DispId(26)] bool IsSimplifiedReceipt { get; set; }
        [DispId(27)] string DrawerId { get; set; }
        [DispId(28)] string DrawerName { get; set; }
        /// <summary>
        /// VatRateD keeps dispatch id 17 though it is declared last; callers bind by id, so
        /// existing ids must stay as they are when members move or are added.
        /// </summary>
        [DispId(17)] float VatRateD { get; set; }

        #endregion
    }
}
