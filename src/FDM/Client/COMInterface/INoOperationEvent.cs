/*
 * Dispatch interface for a no-operation event passed to NOP or BeginNOP, carrying only the POS
 * serial number, the terminal id and name, and the terminal's date and time.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("D3BEF68F-F4A4-4274-85C3-64F42B997D56")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface INoOperationEvent
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();
        [DispId(4)]
        string POSSerialNumber { get; set; }
        [DispId(5)]
        string TerminalId { get; set; }
        [DispId(6)]
        string TerminalName { get; set; }
        [DispId(7)]
        DateTime TerminalDateTime { get; set; }
    }
}
