/*
 * COMFactory's late-bound COM surface; the DispIds fix the dispatch ids that clients bind to, so
 * renumbering them breaks clients that bound to the old ids.
 */
using System;

using FDM.Client;
using FDM.Client.COMInterface;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("A3663CEB-29F3-4700-B4B0-FD2C327008DF")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICOMFactory
    {
        [DispId(1)]
        KeyFile LoadKeyFromFile(string Path, string PassPhrase);

        [DispId(2)]
        KeyFile CreateKeyFromString(string KeyString, string PassPhrase);

        [DispId(3)]
        FDMClient CreateFDMClient(KeyFile Key, Languages Language);

        /// <summary>
        /// The 1 and 2 suffixes stand in for overloads, which a dispatch interface cannot expose
        /// under one name: 1 downloads with server address, port and credentials, and 2 downloads
        /// with an existing key.
        /// </summary>
        [DispId(4)]
        KeyFile DownloadKeyFromServer1(string ServerAddress, int Port, string Username, string Password, string PassPhrase);

        [DispId(5)]
        KeyFile DownloadKeyFromServer2(KeyFile OldKey, string PassPhrase);

        [DispId(6)]
        COMAsyncResult BeginDownloadKeyFromServer1(string ServerAddress, int Port, string Username, string Password, string PassPhrase, ICOMAsyncCallback Callback, object State);

        [DispId(7)]
        COMAsyncResult BeginDownloadKeyFromServer2(KeyFile OldKey, string PassPhrase, ICOMAsyncCallback Callback, object State);

        /// <summary>
        /// This single End method serves both Begin download variants.
        /// </summary>
        [DispId(8)]
        KeyFile EndDownloadFromServer(COMAsyncResult ar);

        [DispId(9)]
        FDMClient CreateFDMClient2(KeyFile Key, string Language);

        [DispId(10)]
        bool WebBrowserMode { get; set; }
        [DispId(11)]
        Languages Language { get; set; }
    }
}
