/*
 * Declares an IDispatch-only COM contract for a collection of PaymentLine objects, letting
 * late-bound clients enumerate, index, add, remove and count lines through fixed dispatch IDs.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
    [Guid("E08E19C4-6508-4AEB-B7F3-E88D276C4181")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPaymentLines
    {
        /// <summary>
        /// Dispatch ID -4 is the standard COM enumerator ID, so script clients can loop over the
        /// lines with For Each.
        /// </summary>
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
}
