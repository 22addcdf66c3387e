/*
 * Read-only dispatch view of one error reported in a result's Errors array, holding a numeric code
 * and its message text.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("51EF8702-41FA-47F0-B747-65FA4614E083")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IError
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        int ErrorCode { get; }
        [DispId(5)]
        string ErrorMessage { get; }
    }
}
