/*
 * Dispatch result of an open-drawer call, giving HasErrors, the Error list and the OpenDrawerEvent
 * it answers.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("08449D68-FB7F-4C84-87E7-CAF2AF7C44FE")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IOpenDrawerResult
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
        /// The Error list is marshaled as a SAFEARRAY of IDispatch pointers, one per Error.
        /// </summary>
        [DispId(5)]
        Error[] Errors
        {
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH)]
            get;
        }
        [DispId(6)]
        OpenDrawerEvent Event { get; }
    }
}
