/*
 * Exposes key-file loading, creation and download, plus client creation, to COM callers as one
 * registered object, with each method forwarding to static members of KeyFile or FDMClient. An
 * asynchronous download wraps the caller's ICOMAsyncCallback and State in a COMAsyncResult, hands
 * that wrapper to KeyFile.BeginDownloadFromServer and stores the returned IAsyncResult on it.
 * EndDownloadFromServer later reads that IAsyncResult back. WebBrowserMode and Language read and
 * write static KeyFile members, so every factory instance shares them.
 */
using System;

using FDM.Client.COMInterface;

using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach only the
    /// members declared on ICOMFactory; a new public method here stays invisible to them until it
    /// is added there.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4CFD3EEF-3925-4243-9C81-2D7FEA941FEB")]
    [ProgId("FDM.Client.COMFactory")]
    [ComVisible(true)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class COMFactory : ICOMFactory
    {
        /// <summary>
        /// COM needs a public parameterless constructor to create the object through its ProgId or
        /// Guid.
        /// </summary>
        public COMFactory()
        {
        }

        public KeyFile LoadKeyFromFile(string Path, string PassPhrase)
        {
            return FDM.Client.KeyFile.LoadFromFile(Path, PassPhrase);
        }

        public KeyFile CreateKeyFromString(string KeyString, string PassPhrase)
        {
            return FDM.Client.KeyFile.CreateFromString(KeyString, PassPhrase);
        }

        public FDMClient CreateFDMClient(KeyFile Key, Languages Language)
        {
            return FDM.Client.FDMClient.CreateClient(Key, Language);
        }

        public KeyFile DownloadKeyFromServer1(string ServerAddress, int Port, string Username, string Password, string PassPhrase)
        {
            return FDM.Client.KeyFile.DownloadFromServer(ServerAddress, Port, Username, Password, PassPhrase);
        }

        public KeyFile DownloadKeyFromServer2(KeyFile OldKey, string PassPhrase)
        {
            return FDM.Client.KeyFile.DownloadFromServer(OldKey, PassPhrase);
        }

        public COMAsyncResult BeginDownloadKeyFromServer1(string ServerAddress, int Port, string Username, string Password, string PassPhrase, ICOMAsyncCallback Callback, object State)
        {
            COMAsyncResult ar = new COMAsyncResult(Callback, State);
            // The wrapper is passed in twice, as the callback through CallbackHandler and as the
            // inner state. The IAsyncResult from KeyFile is then stored on it through
            // SetIAsyncResult before it goes back to the caller.
            return ar.SetIAsyncResult(KeyFile.BeginDownloadFromServer(ServerAddress, Port, Username, Password, PassPhrase, ar.CallbackHandler, ar));
        }

        public COMAsyncResult BeginDownloadKeyFromServer2(KeyFile OldKey, string PassPhrase, ICOMAsyncCallback Callback, object State)
        {
            COMAsyncResult ar = new COMAsyncResult(Callback, State);
            return ar.SetIAsyncResult(KeyFile.BeginDownloadFromServer(OldKey, PassPhrase, ar.CallbackHandler, ar));
        }

        /// <summary>
        /// Expects a COMAsyncResult from one of the two Begin methods here, because it reads the
        /// inner IAsyncResult stored by SetIAsyncResult; null is rejected with
        /// ArgumentNullException.
        /// </summary>
        public KeyFile EndDownloadFromServer(COMAsyncResult ar)
        {
            if (ar == null)
                throw new ArgumentNullException("ar");

            try
            {
                return KeyFile.EndDownloadFromServer(ar.IAsyncResult);
            }
            catch (DownloadKeyFileException ex)
            {
                // A DownloadKeyFileException is unwrapped so the COM caller sees its inner cause;
                // when there is no inner exception, the wrapper itself is rethrown by the bare
                // throw.
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
        }

        public FDMClient CreateFDMClient2(KeyFile Key, string Language)
        {
            // Default
            if (Language == null) return CreateFDMClient(Key, Languages.English);

            // Matching ignores case through ToLowerInvariant, so "NL" gives Nederlands; null and
            // any code other than en, nl, fr or de, such as "es", fall back to English.
            switch (Language.ToLowerInvariant())
            {
                case "en": return CreateFDMClient(Key, Languages.English);
                case "nl": return CreateFDMClient(Key, Languages.Nederlands);
                case "fr": return CreateFDMClient(Key, Languages.Français);
                case "de": return CreateFDMClient(Key, Languages.Deutsch);
            }

            // Default
            return CreateFDMClient(Key, Languages.English);
        }

        public bool WebBrowserMode
        {
            get { return FDM.Client.KeyFile.WebBrowserMode; }
            set { FDM.Client.KeyFile.WebBrowserMode = value; }
        }
        public Languages Language
        {
            get { return FDM.Client.KeyFile.Language; }
            set { FDM.Client.KeyFile.Language = value; }
        }
    }
}
