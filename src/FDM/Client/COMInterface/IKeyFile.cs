/*
 * Dispatch view of a KeyFile as COM clients receive it from COMFactory; apart from Object's
 * members it exposes only GetURL.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("AC9268A4-2DEA-4B0C-88F1-C9C4B95B59FF")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IKeyFile
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        string GetURL();
    }
}
