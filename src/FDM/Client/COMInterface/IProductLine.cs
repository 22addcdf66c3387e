/*
 * Declares the COM dispatch interface for one product line on a POS event: group and product ids
 * and names, quantity with its unit, selling price, VAT rate and the line's discounts.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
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
        /// <summary>
        /// Quantity and SellingPrice marshal as COM CURRENCY in both directions, so values are held
        /// to four decimal places when they cross the boundary.
        /// </summary>
        [DispId( 8)] decimal Quantity { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId( 9)] UnitOfMeasures QuantityUnit { get; set; }
        [DispId(10)] decimal SellingPrice { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(11)] VatRates VatRateId {get; set; }
        [DispId(12)] string PrintVatRateId { get; }
        [DispId(13)] DiscountLines Discounts { get; }

        #endregion
    }
}
