/*
 * Dispatch result of a drawer in/out call, giving HasErrors, the Error list and the
 * DrawerInOutEvent it refers to.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("BE655D73-4986-4DED-ADDA-F909E890DC95")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDrawerInOutResult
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
        /// Errors crosses COM as a SAFEARRAY of IDispatch pointers, so late-bound clients can index
        /// it and call each Error's members.
        /// </summary>
        [DispId(5)]
        Error[] Errors
        {
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH)]
            get;
        }
        [DispId(6)]
        DrawerInOutEvent Event { get; }
    }
}
