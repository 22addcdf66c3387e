/*
 * Declares the read-only COM dispatch interface for a receipt signature, which ReceiptSignature
 * implements: PLU hash in short and full form, sign time, ticket counters, event type, FDM and VSC
 * ids, and the signature text.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FDM.Client.COMInterface
{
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
        /// <summary>
        /// EventType is the parsed form of the label that PrintEventType returns as text.
        /// </summary>
        [DispId(10)] EventTypes EventType { get; }
        [DispId(11)] string FDMSerialNumber { get; }
        [DispId(12)] string VSCIdentificationNumber { get; }
        [DispId(13)] string Signature { get; }

        #endregion
    }
}
