/*
 * Sends one signed JSON POST to a list of candidate servers on a background thread and reports the
 * outcome through the IAsyncResult pattern. A subclass calls SendRequest and overrides
 * ProcessReply to accept or reject each reply; the first accepted reply ends the search. The
 * owner's WebBrowserMode chooses the transport. SocketThreadFunction writes raw HTTP/1.1 over a
 * TCP socket, and WebRequestThreadFunction uses HttpWebRequest; both follow the same server,
 * address, redirect and retry rules. Servers that answer are reported back to the owner as target
 * server and preferred address. Every path through either thread function ends in CompleteRequest,
 * which marks completion, signals the wait handle and invokes the callback.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.IO;

using FDM.DTO;
using FDM.JSON;
using FDM.Rest;

namespace FDM.Client
{
    /// <summary>
    /// Nothing in this class completes the request until SendRequest has started the worker thread,
    /// so a subclass must call it before anyone waits on the result.
    /// </summary>
    abstract internal class AsyncResultBase : IAsyncResult
    {
        /// <summary>
        /// Supplies server names and addresses for the search, and receives the target server and
        /// preferred address whenever a server answers.
        /// </summary>
        protected FDMClient owner;
        /// <summary>
        /// Read from the owner once at construction and used for the Accept-Language header of
        /// every attempt.
        /// </summary>
        Languages language;

        /// <summary>
        /// Invoked by CompleteRequest with this instance once the request is done.
        /// </summary>
        protected AsyncCallback callback;
        /// <summary>
        /// Caller state returned unchanged through AsyncState.
        /// </summary>
        protected Object state;
        /// <summary>
        /// Stays null until AsyncWaitHandle is first read; both that property and CompleteRequest
        /// touch it only under lock(this).
        /// </summary>
        protected ManualResetEvent waithandle;

        /// <summary>
        /// Set only by CompleteRequest, under the same lock that guards the wait handle.
        /// </summary>
        private bool completed;

        /// <summary>
        /// The request data that SendRequest stores for the worker thread; the thread functions
        /// read these fields, not method arguments.
        /// </summary>
        private String serverPath;
        /// <summary>
        /// Passed on every attempt to RestAuthentication.CreateHash together with the date and
        /// body.
        /// </summary>
        private String salt;
        private String jsonstring;
        private String posSerialNumber;
        private String terminalId;

        private Thread requestthread = null;

        /// <summary>
        /// Null after an accepted reply. Otherwise, at the end of the search, it holds the last
        /// exception caught, unless a value was already stored here.
        /// </summary>
        protected Exception innerException = null;


        /// <summary>
        /// Only stores state. Nothing is sent, no thread starts and no wait handle is created here.
        /// </summary>
        protected AsyncResultBase(FDMClient Owner, AsyncCallback Callback, Object State, String Salt)
        {
            this.owner = Owner;
            this.language = this.owner.Language;

            this.callback = Callback;
            this.state = State; 
            this.salt = Salt;

            this.waithandle = null;

            this.completed = false;

            this.innerException = null;
        }

        /// <summary>
        /// Returns as soon as the worker thread has started. The result arrives later through
        /// IsCompleted, AsyncWaitHandle and the callback. The fields are assigned before Start, so
        /// the thread sees them.
        /// </summary>
        protected void SendRequest(String ServerPath, String JSON, String POSSerialNumber, String TerminalId)
        {
            this.serverPath = ServerPath;
            this.jsonstring = JSON;
            this.posSerialNumber = POSSerialNumber;
            this.terminalId = TerminalId;

            // Both thread functions run the same search and only differ in how the HTTP request is
            // written and read.
            if (this.owner.WebBrowserMode)
            {
                this.requestthread = new Thread(WebRequestThreadFunction);
            }
            else
            {
                this.requestthread = new Thread(SocketThreadFunction);
            }

            this.requestthread.SetApartmentState(ApartmentState.STA);
            this.requestthread.Name = serverPath + " async request thread.";
            // A background thread does not keep the process alive, so an exit during a pending
            // request ends the thread.
            this.requestthread.IsBackground = true;
            this.requestthread.Start();
        }

        /// <summary>
        /// Called with the raw body for 200 OK and 201 Created. Returning true accepts the reply
        /// and completes the request. Returning false lets the search go on to further addresses or
        /// servers. The default accepts every reply.
        /// </summary>
        virtual protected bool ProcessReply(String ServerVersion, HttpStatusCode Status, String JSON)
        {
            return true;
        }

        /// <summary>
        /// Called with a decoded error reply once the retries for error 1006 run out, or when the
        /// last server entry answers with an error. True and false mean the same as in the overload
        /// above.
        /// </summary>
        virtual protected bool ProcessReply(String ServerVersion, HttpStatusCode Status, RestErrorReplyDTO Reply)
        {
            return true;
        }

        /// <summary>
        /// Walks each server entry, each address of that entry, and up to 10 attempts per address.
        /// It reacts to each reply's status by completing, retrying, moving to the next address or
        /// server, or switching to a redirect list.
        /// </summary>
        private void SocketThreadFunction()
        {
            Exception finalException = null;
            Boolean callFromRedirect = false;

            try
            {
                // initialize serverlist.
                RestRedirectListDTO serverList = new RestRedirectListDTO();


                // Each name becomes a RestRedirectDTO entry; redirect lists received later use the
                // same type and may also carry a RedirectCode.
                String[] hostNames = this.owner.GetServerNames(this.posSerialNumber, this.terminalId);

                RestRedirectDTO serverDescriptor;
                foreach (String hostName in hostNames)
                {
                    serverDescriptor = DTOHelper.Init(new RestRedirectDTO());
                    serverDescriptor.ServerName = hostName;
                    serverList.Add(serverDescriptor);
                }

                // With two or more names, a copy of the first is appended so it is tried again at
                // the end. Names A and B give A, B, A; a single name is tried only once.
                if (1 < serverList.Count)
                {
                    serverList.Add(DTOHelper.Clone(serverList[0]));
                }

                int maxRetryLoopsPerServer;
                bool retrySameServer;
                bool stopSearching;

                // Encoded once before the loop. Its byte count is the Content-Length, and the same
                // bytes follow the header on every attempt.
                byte[] jsonbytes = Encoding.UTF8.GetBytes(this.jsonstring);

                // A first redirect sets the index to -1 inside the loop, so the loop's increment
                // restarts at entry 0 of the new list.
                for (int serverListIndex = 0; serverListIndex < serverList.Count; serverListIndex++)
                {
                    ServerAddress[] serverAddresses = this.owner.GetServerAddresses(serverList[serverListIndex].ServerName);

                    // A name for which the owner has no addresses is skipped.
                    if (null != serverAddresses)
                    {
                        foreach (ServerAddress serverAddress in serverAddresses)
                        {
                            // Reset for each address, so every address gets its own budget of 10
                            // attempts while error 1006 keeps coming back.
                            maxRetryLoopsPerServer = 10;
                            retrySameServer = false;
                            stopSearching = false;

                            // Loops only while retrySameServer is set, no stop was requested and
                            // the counter is above zero. Any other outcome leaves after one
                            // attempt.
                            do
                            {
                                Socket socket = null;
                                try
                                {
                                    IPAddress[] addresses = Dns.GetHostAddresses(serverAddress.Address);
                                    // An unresolvable host ends the attempts on this address; the
                                    // finally block still runs, and the next address follows.
                                    if ((addresses == null) || (addresses.Length == 0)) break;

                                    // IPv4 TCP socket. The 20-second send and receive timeouts
                                    // make a stalled server throw, and the catch below records
                                    // that before the next address is tried.
                                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                                    socket.Blocking = true;
                                    socket.NoDelay = true;
                                    socket.ReceiveTimeout = (20 * 1000);
                                    socket.SendTimeout = (20 * 1000);
                                    socket.Connect(addresses, serverAddress.Port);

                                    // RFC 1123 UTC text. The same string goes into the Date header
                                    // and into the Authorization hash, so both must come from this
                                    // one value.
                                    string dateTime = DateTime.SpecifyKind(DateTime.Now.ToUniversalTime(), DateTimeKind.Utc).ToString("r", CultureInfo.InvariantCulture);

                                    StringBuilder stringBuilder = new StringBuilder();

                                    stringBuilder.Append("POST ");
                                    stringBuilder.Append(this.serverPath);

                                    // Append the requested redirect codes
                                    if (!serverList[serverListIndex].RedirectCode.IsNullOrWhiteSpace())
                                    {
                                        stringBuilder.Append("/");
                                        stringBuilder.Append(serverList[serverListIndex].RedirectCode);
                                    }

                                    stringBuilder.Append(" HTTP/1.1\r\n");
                                    stringBuilder.Append("Accept-Language: ");

                                    // Any language not listed falls to the default case and sends
                                    // "en".
                                    switch (this.language)
                                    {
                                        default:
                                        case Languages.English: stringBuilder.Append("en\r\n"); break;
                                        case Languages.Nederlands: stringBuilder.Append("nl\r\n"); break;
                                        case Languages.Français: stringBuilder.Append("fr\r\n"); break;
                                        case Languages.Deutsch: stringBuilder.Append("de\r\n"); break;
                                    }

                                    stringBuilder.Append("Date: ");
                                    stringBuilder.Append(dateTime);
                                    stringBuilder.Append("\r\n");
                                    stringBuilder.Append("Authorization: FDM ");
                                    // Built from the same date string as the Date header and from
                                    // the exact JSON sent as body, so the body must not change
                                    // after this point.
                                    stringBuilder.Append(RestAuthentication.CreateHash("POST", dateTime, this.salt, this.jsonstring));
                                    stringBuilder.Append("\r\n");
                                    stringBuilder.Append("Host: ");
                                    stringBuilder.Append(serverAddress.Address);

                                    // The port is written only when it is not 80. For example,
                                    // port 8080 gives "Host: name:8080".
                                    if (80 != serverAddress.Port)
                                    {
                                        stringBuilder.Append(":");
                                        stringBuilder.Append(serverAddress.Port);
                                    }

                                    stringBuilder.Append("\r\n");
                                    // Connection: Close makes the server end the connection after
                                    // its reply, so a zero-byte read in the loop below marks the
                                    // end of data.
                                    stringBuilder.Append("Connection: Close\r\n");
                                    stringBuilder.Append("Content-Type: application/json\r\n");
                                    stringBuilder.Append("Content-Length: ");
                                    stringBuilder.Append(jsonbytes.Length);
                                    stringBuilder.Append("\r\n");
                                    stringBuilder.Append("\r\n");

                                    // The header and body are joined into one buffer, so a single
                                    // Send writes the whole request.
                                    byte[] headerbytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());

                                    byte[] requestbytes = new byte[headerbytes.Length + jsonbytes.Length];
                                    Array.Copy(headerbytes, 0, requestbytes, 0, headerbytes.Length);
                                    Array.Copy(jsonbytes, 0, requestbytes, headerbytes.Length, jsonbytes.Length);

                                    // The reply is read only when Send reports every byte written.
                                    // Otherwise no status is handled for this attempt.
                                    if (requestbytes.Length == socket.Send(requestbytes, SocketFlags.None))
                                    {
                                        SimpleHttpResponseParser parser = new SimpleHttpResponseParser();
                                        byte[] buffer = new byte[4096];
                                        // Reads 4096-byte chunks into the parser until it reports
                                        // a complete response or the server closes the connection,
                                        // which makes Receive return 0.
                                        int read = socket.Receive(buffer, SocketFlags.None);

                                        parser.ParseBytes(buffer, 0, read);

                                        while ((0 < read) && (!parser.IsComplete))
                                        {
                                            read = socket.Receive(buffer, SocketFlags.None);
                                            parser.ParseBytes(buffer, 0, read);
                                        }

                                        // A reply cut off before it was complete handles no
                                        // status; the loop condition then decides whether this
                                        // address is tried again.
                                        if (parser.IsComplete)
                                        {
                                            switch (parser.StatusCode)
                                            {
                                                case HttpStatusCode.OK:
                                                case HttpStatusCode.Created:
                                                    {
                                                        // Recorded before the subclass sees the reply, so
                                                        // the server and address are stored even if
                                                        // ProcessReply rejects it.
                                                        this.owner.SetTargetServer(posSerialNumber, terminalId, serverList[serverListIndex].ServerName);
                                                        this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                        // A rejected reply falls out of the switch, and the
                                                        // search goes on.
                                                        if (this.ProcessReply(ParseServerVersion(parser.GetServerHeader()), parser.StatusCode, parser.GetBody()))
                                                        {
                                                            this.innerException = null;
                                                            CompleteRequest();
                                                            return;
                                                        }
                                                    }
                                                    break;
                                                // A 301 body carries a redirect list. If it cannot
                                                // be decoded, the switch is left and the next
                                                // address is tried.
                                                case HttpStatusCode.MovedPermanently:
                                                    {
                                                        retrySameServer = false;

                                                        RestRedirectListDTO redirectList;
                                                        if (!FDM.JSON.Decoder.TryDecode(parser.GetBody(), out redirectList)) break;

                                                        // The address that sent the redirect becomes the
                                                        // preferred one for its server name.
                                                        this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                        stopSearching = true;

                                                        // Only the first redirect replaces the server list.
                                                        // A redirect received while already following one
                                                        // only stops this entry's addresses and moves to the
                                                        // next entry. The number of list switches is
                                                        // therefore bounded at one.
                                                        if (!callFromRedirect)
                                                        {
                                                            serverList = redirectList;
                                                            serverListIndex = -1;
                                                            callFromRedirect = true;
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    {
                                                        // Every other status is read as an error reply. When
                                                        // the reply or its Errors list is null, no retry is
                                                        // triggered.
                                                        RestErrorReplyDTO dto = FDM.JSON.Decoder.DecodeRestErrorReplyDTO(parser.GetBody());

                                                        retrySameServer = false;

                                                        if (null != dto && null != dto.Errors)
                                                        {
                                                            foreach (RestErrorDTO error in dto.Errors)
                                                            {
                                                                if (null == error)
                                                                    continue;

                                                                // Error code 1006 asks for the same address to be
                                                                // tried again. That server is recorded as target and
                                                                // its address as preferred.
                                                                if (1006 == error.Code)
                                                                {
                                                                    retrySameServer = true;

                                                                    this.owner.SetTargetServer(posSerialNumber, terminalId, serverList[serverListIndex].ServerName);
                                                                    this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                                    // Every 1006 entry decrements the counter, so the
                                                                    // 10th one hands the error reply to ProcessReply
                                                                    // instead of retrying. Two 1006 entries in one reply
                                                                    // count twice.
                                                                    if (0 == (--maxRetryLoopsPerServer))
                                                                    {
                                                                        retrySameServer = false;

                                                                        if (this.ProcessReply(ParseServerVersion(parser.GetServerHeader()), parser.StatusCode, dto))
                                                                        {
                                                                            this.innerException = null;
                                                                            CompleteRequest();
                                                                            return;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Without a retry, an error from any entry but the
                                                        // last moves on to the next server name. With list
                                                        // A, B, A, an error from the first A goes to B.
                                                        if ((!retrySameServer) && (serverListIndex < (serverList.Count - 1)))
                                                        {
                                                            stopSearching = true;
                                                        }
                                                        else
                                                        {
                                                            // On the last entry, the error reply goes to
                                                            // ProcessReply. If it is rejected, the next address
                                                            // of that entry is tried.
                                                            if ((!retrySameServer) && (this.ProcessReply(ParseServerVersion(parser.GetServerHeader()), parser.StatusCode, dto)))
                                                            {
                                                                this.innerException = null;
                                                                CompleteRequest();
                                                                return;
                                                            }

                                                            if (retrySameServer)
                                                            {
                                                                // Waits 400 ms before the next attempt on the same
                                                                // address.
                                                                Thread.Sleep(400);
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure in one attempt is logged and kept as the candidate
                                    // result exception. Retrying stops, and the next address is
                                    // tried.
                                    Log.Debug(ex);

                                    finalException = ex;
                                    retrySameServer = false;
                                }
                                finally
                                {
                                    // Closed after every attempt, whatever its outcome.
                                    if (socket != null)
                                        socket.Close();
                                }
                            }
                            while ((0 < maxRetryLoopsPerServer) && (retrySameServer && !stopSearching));

                            // A redirect, or an error that moves to the next server, skips the
                            // remaining addresses of this entry.
                            if (stopSearching) break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside a single attempt, such as GetServerNames throwing, and
                // ends the search.
                Log.Debug(ex);
                finalException = ex;
            }

            // Keeps any value already stored in innerException. Otherwise the last caught
            // exception is reported, or null when none was thrown, for example when no address was
            // found or every reply was rejected.
            if (this.innerException == null)
            {
                this.innerException = finalException;
            }
            CompleteRequest();
        }

        /// <summary>
        /// Runs the same search, retry and redirect rules as SocketThreadFunction through
        /// HttpWebRequest. The body is read in full and the response closed before the status is
        /// handled.
        /// </summary>
        private void WebRequestThreadFunction()
        {
            Exception finalException = null;
            Boolean callFromRedirect = false;

            try
            {
                // initialize serverlist.
                RestRedirectListDTO serverList = new RestRedirectListDTO();

                String[] hostNames = this.owner.GetServerNames(this.posSerialNumber, this.terminalId);

                RestRedirectDTO serverDescriptor;
                foreach (String hostName in hostNames)
                {
                    serverDescriptor = DTOHelper.Init(new RestRedirectDTO());
                    serverDescriptor.ServerName = hostName;
                    serverList.Add(serverDescriptor);
                }

                if (1 < serverList.Count)
                {
                    serverList.Add(DTOHelper.Clone(serverList[0]));
                }

                int maxRetryLoopsPerServer;
                bool retrySameServer;
                bool stopSearching;

                // Encoded once; its length becomes ContentLength, and the same bytes are written
                // on every attempt.
                Byte[] jsonbytes = Encoding.UTF8.GetBytes(this.jsonstring);

                String dateTimeStr;
                StringBuilder urlBuilder;
                String encodedRequest;
                HttpWebRequest webrequest;
                MethodInfo dateheadermethod;
                Stream requeststream;
                WebResponse webresponse;
                Stream responsestream;
                StreamReader responsereader;
                String body;
                HttpStatusCode status;
                String serverversion;
                for (int serverListIndex = 0; serverListIndex < serverList.Count; serverListIndex++)
                {
                    ServerAddress[] serverAddresses = this.owner.GetServerAddresses(serverList[serverListIndex].ServerName);

                    if (null != serverAddresses)
                    {
                        foreach (ServerAddress serverAddress in serverAddresses)
                        {
                            maxRetryLoopsPerServer = 10;
                            retrySameServer = false;
                            stopSearching = false;

                            do
                            {
                                webresponse = null;
                                try
                                {
                                    // A fresh timestamp is taken for each attempt and shared by
                                    // the Date header and the Authorization hash.
                                    DateTime now = DateTime.Now;
                                    DateTime utc = DateTime.SpecifyKind(now.ToUniversalTime(), DateTimeKind.Utc);

                                    dateTimeStr = utc.ToString(@"r", CultureInfo.InvariantCulture);

                                    urlBuilder = new StringBuilder();

                                    // The address's own URL comes first, followed by the server
                                    // path and, for redirect entries, "/" plus the redirect code.
                                    urlBuilder.Append(serverAddress.GetURL());
                                    urlBuilder.Append(this.serverPath);

                                    // Append the requested redirect codes
                                    if (!serverList[serverListIndex].RedirectCode.IsNullOrWhiteSpace())
                                    {
                                        urlBuilder.Append("/");
                                        urlBuilder.Append(serverList[serverListIndex].RedirectCode);
                                    }

                                    encodedRequest = urlBuilder.ToString();

                                    // initialize the Web request
                                    ServicePointManager.Expect100Continue = false;
                                    // These ServicePointManager values are process-wide static
                                    // settings, so they apply to every HttpWebRequest in the
                                    // process, not only to this one.
                                    ServicePointManager.DefaultConnectionLimit = 50;
                                    ServicePointManager.UseNagleAlgorithm = false;
                                    ServicePointManager.CheckCertificateRevocationList = false;

                                    webrequest = (HttpWebRequest)(WebRequest.Create(encodedRequest));
                                    // With no proxy the request goes straight to the address.
                                    // AllowAutoRedirect is false, so a 301 is not followed
                                    // automatically and its redirect-list body reaches the switch
                                    // below.
                                    webrequest.Proxy = null;
                                    webrequest.Timeout = 20 * 1000;
                                    webrequest.Method = "POST";
                                    webrequest.KeepAlive = false;
                                    webrequest.AllowAutoRedirect = false;

                                    switch (this.language)
                                    {
                                        default:
                                        case Languages.English: webrequest.Headers["Accept-Language"] = "en"; break;
                                        case Languages.Nederlands: webrequest.Headers["Accept-Language"] = "nl"; break;
                                        case Languages.Français: webrequest.Headers["Accept-Language"] = "fr"; break;
                                        case Languages.Deutsch: webrequest.Headers["Accept-Language"] = "de"; break;
                                    }

                                    // The indexer rejects Date as a restricted header, so it is
                                    // added through the non-public AddWithoutValidate method found
                                    // by reflection. If that lookup returns null, the Invoke below
                                    // throws, and the catch records it like any failed attempt.
                                    dateheadermethod = webrequest.Headers.GetType().GetMethod("AddWithoutValidate",
                                                                                              System.Reflection.BindingFlags.Instance |
                                                                                              System.Reflection.BindingFlags.NonPublic);
                                    dateheadermethod.Invoke(webrequest.Headers, new[] { "Date", dateTimeStr });

                                    // Same hash inputs as the socket path: method, the exact date
                                    // string sent above, salt and body.
                                    webrequest.Headers["Authorization"] = "FDM " + RestAuthentication.CreateHash("POST", dateTimeStr, this.salt, this.jsonstring);

                                    webrequest.ContentType = "application/json";
                                    webrequest.ContentLength = jsonbytes.Length;

                                    // The body is written and its stream closed before the
                                    // response is requested.
                                    requeststream = webrequest.GetRequestStream();
                                    requeststream.Write(jsonbytes, 0, jsonbytes.Length);
                                    requeststream.Close();

                                    // A null response skips status handling for this attempt.
                                    webresponse = webrequest.GetResponseEvenOnError();
                                    if (null != webresponse)
                                    {
                                        responsestream = webresponse.GetResponseStream();
                                        responsereader = new StreamReader(responsestream);

                                        // The body, status and server version are copied out
                                        // first, so everything after the closes below works only
                                        // on these values.
                                        body = responsereader.ReadToEnd().Trim();
                                        status = ((HttpWebResponse) webresponse).StatusCode;
                                        serverversion = ParseServerVersion(((HttpWebResponse) webresponse).Server);

                                        responsereader.Close();
                                        responsestream.Close();

                                        responsereader.Dispose();
                                        responsestream.Dispose();

                                        webresponse.Close();

                                        // Handled case for case like the socket path: success
                                        // completes, 301 switches lists, and error 1006 retries
                                        // with the same counter and pause.
                                        switch (status)
                                        {
                                            case HttpStatusCode.OK:
                                            case HttpStatusCode.Created:
                                                {
                                                    this.owner.SetTargetServer(posSerialNumber, terminalId, serverList[serverListIndex].ServerName);
                                                    this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                    if (this.ProcessReply(serverversion, status, body))
                                                    {
                                                        this.innerException = null;
                                                        CompleteRequest();
                                                        return;
                                                    }
                                                }
                                                break;
                                            case HttpStatusCode.MovedPermanently:
                                                {
                                                    retrySameServer = false;

                                                    RestRedirectListDTO redirectList;
                                                    // An undecodable redirect body leaves the switch,
                                                    // and the next address is tried.
                                                    if (!FDM.JSON.Decoder.TryDecode(body, out redirectList)) break;

                                                    this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                    stopSearching = true;

                                                    // The first redirect replaces the list, and the -1
                                                    // index becomes 0 after the loop's increment. Later
                                                    // redirects only move to the next entry.
                                                    if (!callFromRedirect)
                                                    {
                                                        serverList = redirectList;
                                                        serverListIndex = -1;
                                                        callFromRedirect = true;
                                                    }
                                                }
                                                break;
                                            default:
                                                {
                                                    RestErrorReplyDTO dto = FDM.JSON.Decoder.DecodeRestErrorReplyDTO(body);

                                                    retrySameServer = false;

                                                    if (null != dto && null != dto.Errors)
                                                    {
                                                        foreach (RestErrorDTO error in dto.Errors)
                                                        {
                                                            if (null == error)
                                                                continue;

                                                            if (1006 == error.Code)
                                                            {
                                                                retrySameServer = true;

                                                                this.owner.SetTargetServer(posSerialNumber, terminalId, serverList[serverListIndex].ServerName);
                                                                this.owner.SetPreferredServerAddress(serverList[serverListIndex].ServerName, serverAddress);

                                                                // The 10th 1006 entry stops retrying and passes the
                                                                // error reply to ProcessReply.
                                                                if (0 == (--maxRetryLoopsPerServer))
                                                                {
                                                                    retrySameServer = false;

                                                                    if (this.ProcessReply(serverversion, status, dto))
                                                                    {
                                                                        this.innerException = null;
                                                                        CompleteRequest();
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // An error on any entry but the last moves to the
                                                    // next server name. On the last entry, the reply
                                                    // goes to ProcessReply.
                                                    if ((!retrySameServer) && (serverListIndex < (serverList.Count - 1)))
                                                    {
                                                        stopSearching = true;
                                                    }
                                                    else
                                                    {
                                                        if ((!retrySameServer) && (this.ProcessReply(serverversion, status, dto)))
                                                        {
                                                            this.innerException = null;
                                                            CompleteRequest();
                                                            return;
                                                        }

                                                        if (retrySameServer)
                                                        {
                                                            Thread.Sleep(400);
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Debug(ex);

                                    finalException = ex;
                                    retrySameServer = false;
                                }
                                finally
                                {
                                    // Closed again here to cover an exception thrown after the
                                    // response was obtained.
                                    if (null != webresponse)
                                        webresponse.Close();
                                }
                            }
                            while ((0 < maxRetryLoopsPerServer) && (retrySameServer && !stopSearching));

                            if (stopSearching) break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex);
                finalException = ex;
            }

            // A stored innerException wins over the last caught exception; null means nothing
            // failed with an exception.
            if (this.innerException == null)
            {
                this.innerException = finalException;
            }
            CompleteRequest();
        }

        /// <summary>
        /// Returns the text between the first '/' and the next space of a Server header. For
        /// example, "Srv/2.1.0 (Win)" gives "2.1.0". The result is empty for a null or empty
        /// header, no slash, no space after the slash, or a space right after the slash.
        /// </summary>
        private String ParseServerVersion(String ServerHeader)
        {
            if (String.IsNullOrEmpty(ServerHeader)) return String.Empty;

            int versionstart = ServerHeader.IndexOf('/');
            // The post-increment tests the slash index against -1, then moves the start one
            // character past the slash.
            if (-1 < versionstart++)
            {
                int versionend = ServerHeader.IndexOf(' ', versionstart);

                int versionlength = versionend - versionstart;

                // Requires a space after the slash and at least one character between them.
                if ((-1 < versionend) && (0 < versionlength))
                {
                    return ServerHeader.Substring(versionstart, versionlength);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the state object passed to the constructor.
        /// </summary>
        virtual public Object AsyncState
        {
            get { return this.state; }
        }

        /// <summary>
        /// Created on first use. Its initial state is taken from IsCompleted, so a handle made
        /// after completion is already signalled.
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // CompleteRequest sets the flag and signals under this same lock, so a handle
                // created concurrently cannot miss the signal.
                lock (this)
                {
                    if (this.waithandle == null)
                    {
                        this.waithandle = new ManualResetEvent(IsCompleted);
                    }
                }
                return this.waithandle;
            }
        }

        /// <summary>
        /// Always false, since the work runs on the thread started by SendRequest.
        /// </summary>
        virtual public Boolean CompletedSynchronously
        {
            get { return false; }
        }

        virtual public Boolean IsCompleted
        {
            get { return this.completed; }
        }

        /// <summary>
        /// Marks the request done and signals any wait handle under the lock, then invokes the
        /// callback outside it. Code the callback runs can therefore read the result without
        /// waiting on this lock.
        /// </summary>
        protected void CompleteRequest()
        {
            lock (this)
            {
                // Set before the handle is signalled, so a waiter that wakes up sees IsCompleted
                // as true.
                this.completed = true;

                if (this.waithandle != null)
                    this.waithandle.Set();
            }

            // The request is done: a failing callback of the caller must not send it again.
            try
            {
                if (this.callback != null)
                    this.callback.Invoke(this);
            }
            catch (Exception ex)
            {
                Log.Debug(ex);
            }
        }
    }
}
