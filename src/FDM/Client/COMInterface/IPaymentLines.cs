using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
    #region Package "COMInterface"
    #region COMInterface.IPaymentLines
    [Guid("E08E19C4-6508-4AEB-B7F3-E88D276C4181")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPaymentLines
    {
        [DispId(-4)]
        IEnumerator GetEnumerator();
    
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();
        [DispId( 4)] PaymentLine Item(int Index);
        [DispId( 5)] void Remove(int Index);
        [DispId( 6)] void Add(PaymentLine Item);

        #endregion
        #region Properties

        [DispId( 7)] int Count { get; }

        #endregion
    }
    #endregion

    #region COMInterface.IPosEvent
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
        [DispId(21)] ProductLines Products { get; }
        [DispId(22)] PaymentLines Payments { get; }
        [DispId(23)] string OperatorName { get; set; }
        [DispId(24)] string Reference { get; set; }
        [DispId(25)] string InvoiceNumber { get; set; }
        [DispId(26)] bool IsSimplifiedReceipt { get; set; }
        [DispId(27)] string DrawerId { get; set; }
        [DispId(28)] string DrawerName { get; set; }
        [DispId(17)] float VatRateD { get; set; }

        #endregion
    }
    #endregion

    #region COMInterface.IPosEventSignResult
    [Guid("263B0953-625B-49CC-B83D-EFC21611EF2A")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPosEventSignResult
    {
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();
        [DispId(12)] [return: MarshalAs(UnmanagedType.Currency)] decimal GetTotalTaxableAmount();
        [DispId(13)] [return: MarshalAs(UnmanagedType.Currency)] decimal GetTotalVATAmount();

        #endregion
        #region Properties

        [DispId( 4)] bool HasErrors { get; }
        [DispId( 5)] Error[] Errors { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH)] get; }
        [DispId( 6)] bool HasSignature { get; }
        [DispId( 7)] ReceiptSignature Signature { get; }
        [DispId( 8)] bool IsClocking { get; }
        [DispId( 9)] ClockingTypes ClockingType { get; }
        [DispId(10)] VATReceiptPrintingModes VATReceiptPrintingMode { get; }
        [DispId(11)] VATSplit[] VATSplit { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH)] get; }
        [DispId(14)] PosEvent Event { get; }

        #endregion
    }
    #endregion

    #region COMInterface.IProductLine
    [Guid("44D8E1B1-70A2-4129-AA55-71CAE07DD122")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IProductLine
    {
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();

        #endregion
        #region Properties

        [DispId( 4)] string ProductGroupId { get; set; }
        [DispId( 5)] string ProductGroupName { get; set; }
        [DispId( 6)] string ProductId { get; set; }
        [DispId( 7)] string ProductName { get; set; }
        [DispId( 8)] decimal Quantity { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId( 9)] UnitOfMeasures QuantityUnit { get; set; }
        [DispId(10)] decimal SellingPrice { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(11)] VatRates VatRateId {get; set; }
        [DispId(12)] string PrintVatRateId { get; }
        [DispId(13)] DiscountLines Discounts { get; }

        #endregion
    }
    #endregion

    #region COMInterface.IProductLines
    [Guid("B89CE9B0-67F9-4A5D-8BCD-0AF8BA16448F")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IProductLines
    {
        [DispId(-4)]
        IEnumerator GetEnumerator();

        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();
        [DispId( 4)] ProductLine Item(int Index);
        [DispId( 5)] void Remove(int Index);
        [DispId( 6)] void Add(ProductLine Item);
        [DispId( 8)] DiscountLines GetGroupedReceiptDiscounts();
        [DispId( 9)] DiscountLines GetGroupedReceiptDiscountsWithVatSplit();

        #endregion
        #region Properties

        [DispId( 7)] int Count { get; }

        #endregion
    }
    #endregion

    #region COMInterface.IReceiptSignature
    [Guid("4A8288A7-6C7E-4598-B269-3248404C50E5")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReceiptSignature
    {
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();

        #endregion
        #region Properties

        [DispId( 4)] string PrintPluHash { get; }
        [DispId( 5)] string FullPluHash { get; }
        [DispId( 6)] DateTime SignDateTime { get; }
        [DispId( 7)] int TicketNumber { get; }
        [DispId( 8)] int TicketCount { get; }
        [DispId( 9)] string PrintEventType { get; }
        [DispId(10)] EventTypes EventType { get; }
        [DispId(11)] string FDMSerialNumber { get; }
        [DispId(12)] string VSCIdentificationNumber { get; }
        [DispId(13)] string Signature { get; }

        #endregion
    }
    #endregion

    #region COMInterface.IVATSplit
    [Guid("98B6F079-98D0-4CFE-BB3F-5E8A8CF44494")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVATSplit
    {
        #region Methods

        [DispId( 1)] bool Equals(object obj);
        [DispId( 2)] int GetHashCode();
        [DispId( 3)] string ToString();

        #endregion
        #region Properties

        [DispId( 4)] VatRates VatRateId { get; }
        [DispId( 5)] string PrintVatRateId { get; }
        [DispId( 6)] float VATRate { get; }
        [DispId( 7)] decimal TaxableAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId( 8)] decimal VATAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }

        #endregion
    }
    #endregion


    #endregion
}
