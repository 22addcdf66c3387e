/*
 * Downloads a key file on a background thread and reports the outcome through the IAsyncResult
 * pattern. The constructor picks one of two transports and starts the thread at once: a hand-built
 * HTTP/1.1 request over a raw socket, or HttpWebRequest when KeyFile.WebBrowserMode is set. Either
 * thread function tries the URLs in order and stops at the first one that yields a key file;
 * otherwise it keeps the most recent exception it caught. CompleteRequest marks completion,
 * signals any wait handle and invokes the callback, after which GetKeyFile hands out the result or
 * throws a DownloadKeyFileException.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;
using FDM.Rest;
using FDM.DTO;

namespace FDM.Client
{
    /// <summary>
    /// Class for async downloading of a new keyfile...
    /// </summary>
    internal sealed class DownloadKeyFileAsyncResult : IAsyncResult
    {
        private string[] urls = null;
        private string username = null;
        private string password = null;
        private string salt = null;
        private string passphrase = null;
        private AsyncCallback callback = null;
        private object state = null;
        /// <summary>
        /// The language is captured from KeyFile.Language when this object is built, so a later
        /// change does not affect a download already running.
        /// </summary>
        private Languages language = KeyFile.Language;
        /// <summary>
        /// The event is created lazily by AsyncWaitHandle and stays null unless a caller asks for
        /// it.
        /// </summary>
        private ManualResetEvent waithandle = null;
        /// <summary>
        /// This flag is set inside lock(this) by CompleteRequest and read without a lock by
        /// IsCompleted.
        /// </summary>
        private bool completed = false;
        private Thread downloadthread = null;
        private Exception innerException = null;
        private KeyFile result = null;

        internal DownloadKeyFileAsyncResult(string[] URLs, string Username, string Password, string Salt, string PassPhrase, AsyncCallback Callback, object State)
        {
            // The array order is the order of attempts: a later URL is contacted only when every
            // earlier one failed.
            this.urls = URLs; // keep in order!
            this.username = Username;
            this.password = Password;
            this.salt = Salt;
            this.passphrase = PassPhrase;
            this.callback = Callback;
            this.state = State;

            // The choice between socket and HttpWebRequest is made once, here, from
            // KeyFile.WebBrowserMode.
            if (KeyFile.WebBrowserMode) downloadthread = new Thread(WebRequestThreadFunction);
            else downloadthread = new Thread(SocketThreadFunction);
            downloadthread.SetApartmentState(ApartmentState.STA);
            downloadthread.Name = "KeyFile download thread.";
            // As a background thread, a download still in progress does not keep the process alive
            // at exit.
            downloadthread.IsBackground = true;
            // The download runs from the constructor onward, so it may finish before the caller
            // first reads AsyncWaitHandle; that getter allows for this.
            downloadthread.Start();
        }

        private void SocketThreadFunction()
        {
            Exception ex = null;

            foreach (string url in urls)
            {
                System.Net.Sockets.Socket socket = null;
                try
                {
                    Uri uri = new Uri(url);

                    IPAddress[] ips = System.Net.Dns.GetHostAddresses(uri.Host);
                    // A host that resolves to no address is skipped without recording an
                    // exception.
                    if (ips == null || ips.Length == 0) continue;

                    socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    socket.Blocking = true;
                    socket.NoDelay = true;
                    // Each send and each receive may block for up to 20000 ms (20 seconds), the
                    // same value the HttpWebRequest path uses as its timeout.
                    socket.ReceiveTimeout = 20000;
                    socket.SendTimeout = 20000;
                    socket.Connect(ips, uri.Port);

                    // This one RFC 1123 date string is both sent as the Date header and fed into
                    // the FDM authorization hash, so the two must come from the same value.
                    string datestring = System.DateTime.Now.ToUniversalTime().ToString("r", System.Globalization.CultureInfo.InvariantCulture);

                    StringBuilder sb = new StringBuilder();

                    sb.Append("GET /client/KeyFile");
                    // The passphrase travels as a path segment only when there is no salt; every
                    // UTF-8 byte is percent-encoded, so "ab" becomes "/%61%62".
                    if (salt == null && !passphrase.IsNullOrWhiteSpace()) // not for FDM 3.0 protocol
                    {
                        sb.Append("/");
                        byte[] passphrasearray = Encoding.UTF8.GetBytes(passphrase);
                        foreach (byte passphrasechar in passphrasearray)
                        {
                            sb.Append("%");
                            sb.Append(passphrasechar.ToString("x2"));
                        }
                    }
                    sb.Append(" HTTP/1.1\r\n");
                    sb.Append("Accept-Language: ");
                    // Languages not listed fall back to "en".
                    switch (language)
                    {
                        case Languages.English: sb.Append("en"); break;
                        case Languages.Nederlands: sb.Append("nl"); break;
                        case Languages.Français: sb.Append("fr"); break;
                        case Languages.Deutsch: sb.Append("de"); break;
                        default: sb.Append("en"); break;
                    }
                    sb.Append("\r\n");
                    sb.Append("Date: ");
                    sb.Append(datestring);
                    sb.Append("\r\n");
                    // A salt selects the hashed FDM authorization; without one, username and
                    // password go as BASIC credentials.
                    if (salt != null)
                    {
                        sb.Append("Authorization: FDM ");
                        sb.Append(RestAuthentication.CreateHash("GET", datestring, salt, string.Empty));
                        sb.Append("\r\n");
                    }
                    else
                    {
                        sb.Append("Authorization: BASIC ");
                        sb.Append(RestAuthentication.EncodeBasic(username, password));
                        sb.Append("\r\n");
                    }
                    sb.Append("Host: ");
                    sb.Append(uri.Host);
                    // The port is written only when it is not 80, so port 8080 yields "Host:
                    // host:8080".
                    if (80 != uri.Port) { sb.Append(":"); sb.Append(uri.Port); }
                    sb.Append("\r\n");
                    // Asking the server to close the connection lets the receive loop end when
                    // Receive returns 0.
                    sb.Append("Connection: Close\r\n");
                    sb.Append("\r\n");
                    byte[] data = Encoding.UTF8.GetBytes(sb.ToString());

                    // The response is read only if the whole request went out in one Send;
                    // otherwise the next URL is tried with no exception recorded.
                    if (data.Length == socket.Send(data, System.Net.Sockets.SocketFlags.None))
                    {
                        SimpleHttpResponseParser parser = new SimpleHttpResponseParser();
                        byte[] buffer = new byte[4096];
                        int rx = socket.Receive(buffer, System.Net.Sockets.SocketFlags.None);
                        parser.ParseBytes(buffer, 0, rx);
                        // The loop reads 4096-byte chunks into the parser until it reports a
                        // complete response or the peer closes the connection (Receive returns 0).
                        while (rx > 0 && !parser.IsComplete)
                        {
                            rx = socket.Receive(buffer, System.Net.Sockets.SocketFlags.None);
                            parser.ParseBytes(buffer, 0, rx);
                        }
                        // Only a complete response with status 200 is decoded; anything else moves
                        // on to the next URL.
                        if (parser.IsComplete && System.Net.HttpStatusCode.OK == parser.StatusCode)
                        {
                            RestStringReplyDTO reply;
                            if (FDM.JSON.Decoder.TryDecode(parser.GetBody(), out reply))
                            {
                                if (reply.ResponseStatus)
                                {
                                    if (salt != null)
                                    {
                                        // With a salt, the reply data is decrypted with the salt
                                        // and then re-encrypted with the passphrase before
                                        // KeyFile.TryCreateFromString receives it together with
                                        // that passphrase.
                                        string keyfiledata = Encryption.Decrypt(reply.Data, salt);
                                        if (!keyfiledata.IsNullOrWhiteSpace() )
                                        {
                                            if (KeyFile.TryCreateFromString(Encryption.Encrypt(keyfiledata, passphrase), passphrase, out result))
                                            {
                                                // Returning here skips the failure completion below,
                                                // so CompleteRequest runs once per download.
                                                CompleteRequest();
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (KeyFile.TryCreateFromString(reply.Data, passphrase, out result))
                                        {
                                            CompleteRequest();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception x) { Log.Debug(x); ex = x; }
                finally { if (socket != null) socket.Close(); }
            }

            // Only a URL that threw updates ex. When none threw, innerException stays null and
            // GetKeyFile returns result instead of throwing.
            if (innerException == null) innerException = ex;
            // Even when every URL failed, the request is completed so that waiters and the
            // callback are released.
            CompleteRequest();
        }

        private void WebRequestThreadFunction()
        {
            Exception ex = null;
            
            foreach (string baseurl in urls)
            {
                string url = baseurl + "/client/KeyFile";
                // In this path the passphrase is encoded with HttpUtility.UrlEncode rather than
                // byte by byte.
                if (salt == null && !passphrase.IsNullOrWhiteSpace()) // not for FDM 3.0 protocol
                    url = url + "/" + System.Web.HttpUtility.UrlEncode(passphrase);

                WebResponse response = null;
                try
                {
                    string datestring = System.DateTime.Now.ToUniversalTime().ToString("r", System.Globalization.CultureInfo.InvariantCulture);

                    HttpWebRequest downloadrequest = (HttpWebRequest)HttpWebRequest.Create(url);
                    downloadrequest.Timeout = 20000;
                    downloadrequest.Method = "GET";
                    downloadrequest.KeepAlive = false;
                    switch (language)
                    {
                        case Languages.English: downloadrequest.Headers["Accept-Language"] = "en"; break;
                        case Languages.Nederlands: downloadrequest.Headers["Accept-Language"] = "nl"; break;
                        case Languages.Français: downloadrequest.Headers["Accept-Language"] = "fr"; break;
                        case Languages.Deutsch: downloadrequest.Headers["Accept-Language"] = "de"; break;
                        default: downloadrequest.Headers["Accept-Language"] = "en"; break;
                    }
                    // HttpWebRequest refuses a Date header through the indexer, so the non-public
                    // AddWithoutValidate is called by reflection. If that method cannot be found,
                    // the Invoke throws and the exception is recorded like any other failure for
                    // this URL.
                    System.Reflection.MethodInfo methodAddInternal = downloadrequest.Headers.GetType().GetMethod("AddWithoutValidate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    methodAddInternal.Invoke(downloadrequest.Headers, new string[] { "Date", datestring });
                    if (salt != null) // new FDM 3.0 authentication/protocol
                    {
                        downloadrequest.Headers["Authorization"] = "FDM " + RestAuthentication.CreateHash("GET", datestring, salt, string.Empty);
                    }
                    else
                    {
                        downloadrequest.Headers["Authorization"] = "BASIC " + RestAuthentication.EncodeBasic(username, password);
                    }

                    // Non-OK responses are closed, and the next URL is tried.
                    response = downloadrequest.GetResponseEvenOnError();
                    if (response != null)
                    {
                        if (HttpStatusCode.OK == ((HttpWebResponse)response).StatusCode)
                        {
                            StreamReader reader = new StreamReader(response.GetResponseStream());
                            string jsoncrypt = reader.ReadToEnd().Trim();
                            reader.Close(); reader.Dispose();

                            RestStringReplyDTO reply;
                            if (FDM.JSON.Decoder.TryDecode(jsoncrypt, out reply) && reply.ResponseStatus)
                            {
                                if (salt != null) // FDM 3.0 protocol; requires decoding
                                {
                                    // This is the same decrypt-then-re-encrypt step as in the
                                    // socket path.
                                    string keyfiledata = Encryption.Decrypt(reply.Data, salt);
                                    if (!keyfiledata.IsNullOrWhiteSpace())
                                    {
                                        if (KeyFile.TryCreateFromString(Encryption.Encrypt(keyfiledata, passphrase), passphrase, out result))
                                        {
                                            response.Close();
                                            CompleteRequest();
                                            return;
                                        }
                                    }
                                }
                                else // FDM 3.1/3.2 protocol
                                {
                                    if (KeyFile.TryCreateFromString(reply.Data, passphrase, out result))
                                    {
                                        response.Close();
                                        CompleteRequest();
                                        return;
                                    }
                                }
                            }
                        }
                        response.Close();
                    }
                }
                catch (Exception x) { Log.Debug(x); ex = x; }
                finally { if (response != null) response.Close(); }
            }
            
            if (innerException == null) innerException = ex;
            CompleteRequest();
        }

        #region IAsyncResult Interface

        public object AsyncState
        {
            get { return state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // The handle starts in the state of IsCompleted, so one created after completion
                // is already signalled. The lock pairs with CompleteRequest so that the Set cannot
                // be missed.
                lock (this) if (waithandle == null) waithandle = new ManualResetEvent(IsCompleted);
                return waithandle;
            }
        }

        public bool CompletedSynchronously
        {
            // The work always runs on its own thread, never on the caller's.
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }

        private void CompleteRequest()
        {
            // The flag and the signal change under the same lock as the lazy handle creation:
            // either the handle already exists and is Set here, or it is created later in the
            // signalled state.
            lock (this) { completed = true; if (waithandle != null) waithandle.Set(); }
            // The download is done: a failing callback of the caller must not start it again.
            try { if (callback != null) callback.Invoke(this); }
            catch (Exception x) { Log.Debug(x); }
        }

        #endregion

        internal KeyFile GetKeyFile()
        {
            // Any recorded exception takes precedence and is wrapped. Otherwise result is returned
            // as the thread function left it, which is still null if no parse attempt ran.
            if (innerException != null) throw new DownloadKeyFileException(innerException);
            return result;
        }
    }
}
