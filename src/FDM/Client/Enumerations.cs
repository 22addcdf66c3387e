namespace FDM.Client
{
    /// <summary>
    /// Specifies the types of clocking.
    /// </summary>
    public enum ClockingTypes
    {
        /// <summary>
        /// Unknown clock on/off type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Operator clocked on.
        /// </summary>
        ClockOn = 1,

        /// <summary>
        /// Operator clocked off.
        /// </summary>
        ClockOff = 2
    }

    /// <summary>
    /// Specifies the types of discounts.
    /// </summary>
    public enum DiscountTypes
    {
        /// <summary>
        /// Unknown discount type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Products discount.
        /// </summary>
        ProductDiscount = 1,

        /// <summary>
        /// Receipt discount.
        /// </summary>
        ReceiptDiscount = 2
    }

    /// <summary>
    /// Specifies the types of events.
    /// </summary>
    public enum EventTypes
    {
        /// <summary>
        /// Unknown event type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Start of a new sale.
        /// </summary>
        NS = 1,

        /// <summary>
        /// End of a sale.
        /// </summary>
        NR = 2,

        /// <summary>
        /// Start of a training sale.
        /// </summary>
        TS = 3,

        /// <summary>
        /// End of a training sale.
        /// </summary>
        TR = 4,

        /// <summary>
        /// Start of a processing.
        /// </summary>
        PS = 5,

        /// <summary>
        /// End of a processing.
        /// </summary>
        PR = 6
    }

    /// <summary>
    /// Specifies the possible languages to use.
    /// </summary>
    public enum Languages
    {
        /// <summary>
        /// English
        /// </summary>
        English = 0,

        /// <summary>
        /// Nederlands
        /// </summary>
        Nederlands = 1,

        /// <summary>
        /// Français
        /// </summary>
        Français = 2,

        /// <summary>
        /// Deutsch
        /// </summary>
        Deutsch = 3
    }

    /// <summary>
    /// Specifies the types of payment.
    /// </summary>
    public enum PaymentTypes 
    {
        /// <summary>
        /// Unknown payment method.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Cash.
        /// </summary>
        Cash = 1,

        /// <summary>
        /// Cash handler or machine.
        /// </summary>
        CashAutomation = 2,

        /// <summary>
        /// Foreign currency.
        /// </summary>
        ForeignCurrency = 3,

        /// <summary>
        /// EFT payment method.
        /// </summary>
        EFT = 4,

        /// <summary>
        /// Cheque.
        /// </summary>
        Cheque = 5,

        /// <summary>
        /// Miscellaneous voucher.
        /// </summary>
        Voucher = 6,

        /// <summary>
        /// Restaurant payment.
        /// </summary>
        LuncheonVoucher = 7,

        /// <summary>
        /// Discount bank.
        /// </summary>
        SupplierVoucher = 8,

        /// <summary>
        /// Money preciously spent in another store.
        /// </summary>
        Coupon = 9,

        /// <summary>
        /// Extra money that has to be paid by the company to the customer or vice versa.
        /// </summary>
        CustomerAccount = 10,

        /// <summary>
        /// Loyalty card for customers.
        /// </summary>
        LoyaltyCard = 11,

        /// <summary>
        /// Hotel credit.
        /// </summary>
        HotelCredit = 12,

        /// <summary>
        /// Pledge or down payment.
        /// </summary>
        Deposit = 13,

        /// <summary>
        /// Unknown payment type.
        /// </summary>
        Other = 14
    }

    /// <summary>
    /// Specifies the unit of measure for a quantity of a specific product.
    /// </summary>
    public enum UnitOfMeasures
    {
        /// <summary>
        /// No units used, only plain number.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Piece.
        /// </summary>
        Piece = 1,

        /// <summary>
        /// Kilogram.
        /// </summary>
        Kilogram = 2,

        /// <summary>
        /// Gram.
        /// </summary>
        Gram = 3,

        /// <summary>
        /// Liters.
        /// </summary>
        Liter = 4,

        /// <summary>
        /// Centiliter.
        /// </summary>
        Centiliter = 5,

        /// <summary>
        /// Milliliter.
        /// </summary>
        Milliliter = 6,

        /// <summary>
        /// Meter.
        /// </summary>
        Meter = 7,

        /// <summary>
        /// Centimeter.
        /// </summary>
        Centimeter = 8,

        /// <summary>
        /// Millimeter.
        /// </summary>
        Millimeter = 9
    }

    /// <summary>
    /// Specifies how to print the receipt with VAT value copy.
    /// </summary>
    public enum VATReceiptPrintingModes
    {
        /// <summary>
        /// The VAT receipt is not allowed to be printed based on the status of the fiscal module and the status of the sales receipt (training, duplicate, etc).
        /// </summary>
        Forbidden = 0,
        /// <summary>
        /// The VAT receipt is always allowed to print, based on the status of the fiscal module and the status of the sales receipt.
        /// </summary>
        Mandatory = 1,
        /// <summary>
        /// The VAT receipt is optionally allowed to print based on the status of the fiscal module and the status of the sales receipt (training, duplicate, etc). A warning is issued to marked that the vat receipt would become a duplicate sales receipt.
        /// </summary>
        WarningPossibleDuplicate = 2
    }

    /// <summary>
    /// Specifies the VAT rates to be considered in a event.
    /// </summary>
    public enum VatRates
    {
        /// <summary>
        /// Undefined VAT rates.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// VAT rate A.
        /// </summary>
        VatRateA = 1,

        /// <summary>
        /// VAT rate B.
        /// </summary>
        VatRateB = 2,

        /// <summary>
        /// VAT rate C.
        /// </summary>
        VatRateC = 3,

        /// <summary>
        /// VAT rate D.
        /// </summary>
        VatRateD = 4
    }
}
