/*
 * Dispatch interface for an open-drawer event passed to OpenDrawer or BeginOpenDrawer, naming the
 * POS, terminal, operator and drawer and giving the terminal's date and time; unlike the drawer
 * in/out event, it carries no payment or amount.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("A1A832F5-7982-4441-8A93-18B02AAB3E62")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IOpenDrawerEvent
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
        [DispId(8)] 
        string OperatorId { get; set; }
        [DispId(9)] 
        string OperatorName { get; set; }
        [DispId(10)] 
        string DrawerId { get; set; }
        [DispId(11)] 
        string DrawerName { get; set; }
    }
}
