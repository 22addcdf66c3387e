/*
 * Dispatch result of a no-operation call, reporting errors, the event it answers, and read-only
 * values returned for it: HasFDM, FDMSerialNumber, VSCIdentificationNumber, ServerVersion and
 * FDMMemory90.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("13F458E7-9502-43D7-AED8-725A0302A59B")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface INoOperationResult
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        bool HasErrors { get; }
        /// <summary>
        /// As in the other results, Errors is marshaled as a SAFEARRAY of IDispatch pointers so
        /// late-bound clients can index it.
        /// </summary>
        [DispId(5)]
        Error[] Errors
        {
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }
        [DispId(6)]
        bool HasFDM { get; }
        [DispId(7)]
        string FDMSerialNumber { get; }
        [DispId(8)]
        string VSCIdentificationNumber { get; }
        [DispId(9)]
        NoOperationEvent Event { get; }
        [DispId(10)]
        string ServerVersion { get; }
        [DispId(11)]
        bool FDMMemory90 { get; }
    }
}
