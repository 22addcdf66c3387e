/*
 * Declares the read-only COM dispatch interface for one VAT split entry: the rate id, its printed
 * form, the rate, and the taxable and VAT amounts for that rate.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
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
        /// <summary>
        /// Both amounts marshal as COM CURRENCY, while VATRate stays a float.
        /// </summary>
        [DispId( 7)] decimal TaxableAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId( 8)] decimal VATAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }

        #endregion
    }
}
