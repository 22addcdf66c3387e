/*
 * COM clients implement this callback contract and pass it to the Begin methods, which wrap it in
 * a COMAsyncResult; it is dual, so it can be called through its vtable or by DispId.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("86F89094-C066-4D22-996D-C8B93C517CE8")]
    [ComVisible(true)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICOMAsyncCallback
    {
        [DispId(1)]
        [ComVisible(true)]
        void Callback(COMAsyncResult ar);
    }
}
