/*
 * Declares the COM dispatch collection interface over product lines, with indexed access, add,
 * remove, count and grouped receipt discount queries.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
    [Guid("B89CE9B0-67F9-4A5D-8BCD-0AF8BA16448F")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IProductLines
    {
        /// <summary>
        /// Dispatch id -4 marks the enumeration member in COM, which lets late-bound callers loop
        /// over the lines with For Each.
        /// </summary>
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
}
