/*
 * Declares the COM dispatch interface through which late-bound clients read a signing result:
 * errors, the receipt signature, clocking data, the VAT printing mode and the VAT split.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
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
        /// <summary>
        /// Currency marshalling carries these decimals as the COM CURRENCY type, a fixed-point
        /// value with four decimal places.
        /// </summary>
        [DispId(12)] [return: MarshalAs(UnmanagedType.Currency)] decimal GetTotalTaxableAmount();
        [DispId(13)] [return: MarshalAs(UnmanagedType.Currency)] decimal GetTotalVATAmount();

        #endregion
        #region Properties

        [DispId( 4)] bool HasErrors { get; }
        /// <summary>
        /// Arrays cross to COM as SAFEARRAYs of dispatch pointers, so COM clients receive each
        /// Error and VATSplit element as a dispatch object.
        /// </summary>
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
}
