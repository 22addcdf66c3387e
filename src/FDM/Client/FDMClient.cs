/*
 * Provides a COM-visible client that starts async operations (signing, drawer, no-op and report
 * requests), picks which servers and addresses to contact, and broadcasts an end-of-day GET to
 * every configured server. The constructor fills process-wide tables from the key file, keyed by
 * the key file GUID, so every client built from the same key file shares server names, address
 * order and remembered target servers. Each synchronous call runs the matching Begin method,
 * blocks on its wait handle and finishes with End. The explicit COM interface members adapt
 * callbacks through COMAsyncResult and unwrap the inner exception of each operation's own
 * exception type. The EOD broadcast runs one background thread per server, using either
 * HttpWebRequest or a raw socket depending on web browser mode.
 */
using System;
using System.IO;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;

using FDM.DTO;
using FDM.Client.COMInterface;
using FDM.Rest;

namespace FDM.Client
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM callers reach this class only
    /// through the interfaces it implements, here IFDMClient; the Guid and ProgId identify it for
    /// COM activation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4A3A8D84-6784-4EB8-8FF2-2701FCE55DB1")]
    [ProgId("FDM.Client.FDMClient")]
    [ComVisible(true)]
    public sealed class FDMClient : IFDMClient
    {
        /// <summary>
        /// Server names per key file GUID, shared by every instance and filled only by a
        /// constructor that finds no entry for its GUID; guarded by locking the dictionary itself.
        /// </summary>
        private static Dictionary<string, List<string>> serverNames = new Dictionary<string, List<string>>();
        /// <summary>
        /// Address lists per BuildKey(GUID, full server name). SetPreferredServerAddress reorders
        /// the stored lists in place, so a new order is seen by all clients of that key file.
        /// </summary>
        private static Dictionary<string, List<ServerAddress>> serverAddresses = new Dictionary<string, List<ServerAddress>>();
        /// <summary>
        /// Remembered server per BuildKey(GUID, POS serial, terminal id), written by
        /// SetTargetServer and read by the three-argument GetServerNames.
        /// </summary>
        private static Dictionary<string, string> targetServers = new Dictionary<string, string>();

        private KeyFile keyFile;
        /// <summary>
        /// Selects this client's entries in the three static tables.
        /// </summary>
        private string keyFileGUID;
        /// <summary>
        /// Passed to every async result and used in the EOD Authorization hash.
        /// </summary>
        private string salt;
        private Languages language;
        /// <summary>
        /// Results returned by Begin calls and not yet passed to End; also serves as the lock
        /// object for itself.
        /// </summary>
        private List<IAsyncResult> asyncOperations;
        private Boolean webbrowsermode;
        /// <summary>
        /// Server named by the last SetTargetServer call on this instance only; GetServerNames()
        /// moves it to the front for EOD broadcasts.
        /// </summary>
        private string lasttargetserver;
        /// <summary>
        /// Starts one background thread per known server, in GetServerNames() order, and returns
        /// without waiting for them. The thread's Name carries the server name into the thread
        /// function. Holding the eodthreads lock for the whole loop means a thread that finishes
        /// early blocks on its own removal until every thread is registered.
        /// </summary>
        public void BroadcastEOD()
        {
            string[] servers;
            Thread thread;
            lock (eodthreads)
            {
                // Null when no servers were stored for this key file, in which case no thread
                // starts.
                servers = GetServerNames();
                if (null != servers)
                {
                    foreach (string ssServerName in servers)
                    {
                        // The mode is read per thread at spawn time, so changing WebBrowserMode
                        // affects only later broadcasts.
                        if(webbrowsermode)
                        {
                            thread = new Thread(new ThreadStart(WebRequestEODThreadFunction));
                        }
                        else
                        {
                            thread = new Thread(new ThreadStart(SocketEODThreadFunction));
                        }
                        // Single-threaded apartment; background so pending EOD threads do not keep
                        // the process alive on exit.
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.IsBackground = true;
                        thread.Name = ssServerName;
                        eodthreads.Add(thread);
                        thread.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Sends the EOD GET through HttpWebRequest to each address of the server named by the
        /// current thread, in stored order, stopping at the first address that yields a response.
        /// An exception at one address is logged and the next address is tried. Afterwards the
        /// thread removes itself from eodthreads.
        /// </summary>
        private void WebRequestEODThreadFunction()
        {
            string serverName = Thread.CurrentThread.Name;
            if(serverName != null)
            {
                ServerAddress[] serverAddresses = GetServerAddresses(serverName);
                if(serverAddresses != null)
                {
                    String svcDate;
                    StringBuilder urlsb;
                    String url;
                    HttpWebRequest request;
                    System.Reflection.MethodInfo method;
                    WebResponse response;
                    foreach(ServerAddress sa in serverAddresses)
                    {
                        try
                        {
                            // Local time converted to UTC and formatted with "r" (RFC 1123,
                            // invariant culture, ending in GMT). The same string goes into the
                            // Date header and into the hash, so both must come from this one
                            // value.
                            DateTime utcnow = DateTime.Now;
                            utcnow = DateTime.SpecifyKind(utcnow.ToUniversalTime(), DateTimeKind.Utc);
                            svcDate = utcnow.ToString("r", CultureInfo.InvariantCulture);
                            urlsb = new StringBuilder();
                            // The address's URL with the fixed EOD path appended.
                            urlsb.Append(sa.GetURL());
    	                    urlsb.Append("/client/EOD");
    	                    url = urlsb.ToString();
                            // ServicePointManager settings are process-wide, so they also apply to
                            // any other HttpWebRequest traffic in the process.
                            ServicePointManager.Expect100Continue = false;
    	                    ServicePointManager.DefaultConnectionLimit = 50;
    	                    ServicePointManager.UseNagleAlgorithm = false;
    	                    ServicePointManager.CheckCertificateRevocationList = false;
    	                    #pragma warning disable 612, 618
    	                    request = (HttpWebRequest) HttpWebRequest.Create(url);
    	                    #pragma warning restore 612, 618
    		                // No proxy, 20 000 ms timeout, no keep-alive, and redirects are
    		                // returned as responses rather than followed.
    		                request.Proxy = null;
    	                    request.Timeout = 1000 * 20;
    	                    request.Method = "GET";
    	                    request.KeepAlive = false;
    	                    request.AllowAutoRedirect = false;

                            // Any value not listed falls to the default branch and sends "en".
                            switch(language)
	                        {
	                            case Languages.English:
	                            default:
    				                request.Headers["Accept-Language"] = "en";
				                    break;
				                case Languages.Nederlands:
					                request.Headers["Accept-Language"] = "nl";
				                    break;
				                case Languages.Français:
					                request.Headers["Accept-Language"] = "fr";
				                    break;
				                case Languages.Deutsch:
					                request.Headers["Accept-Language"] = "de";
				                    break;
			                }
    	                    // Date is a restricted header for HttpWebRequest, so setting it
    	                    // through the indexer throws; the non-public AddWithoutValidate is
    	                    // called by reflection to skip that check. If GetMethod finds no such
    	                    // method it returns null, Invoke then throws, and the catch logs it
    	                    // before the next address.
    	                    method = request.Headers.GetType().GetMethod("AddWithoutValidate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    	                    method.Invoke(request.Headers, new string[] { "Date", svcDate });
    	                    // The value is "FDM " followed by RestAuthentication.CreateHash over
    	                    // the verb, the Date string, the salt and an empty body.
    	                    request.Headers["Authorization"] = "FDM " + RestAuthentication.CreateHash("GET", svcDate, salt, String.Empty);
    	                    // Any non-null response, whatever its status code, counts as reaching
    	                    // the server and ends the loop over addresses; a null response moves
    	                    // on to the next address.
    	                    response = request.GetResponseEvenOnError();
    	                    if (null != response)
    	                    {
    	                        response.Close();
    	                        break;
    	                    }
                        }
                        catch(Exception ex)
                        {
                            // Failures are only logged; the loop continues with the next address.
                            Log.Debug(ex);
                        }
                    }
                }
            }		
            // Removal under the same lock that BroadcastEOD holds while adding threads.
            lock (eodthreads)
            {
                if(eodthreads.Contains(Thread.CurrentThread))
                {
                    eodthreads.Remove(Thread.CurrentThread);
                }
            }
        }
        /// <summary>
        /// Sends the same EOD request as WebRequestEODThreadFunction, written as raw HTTP/1.1 text
        /// over a blocking TCP socket. For each address it resolves the host, connects to the
        /// resolved addresses, sends the request and reads until the parser reports a complete
        /// response or the peer closes. A request that is sent in full ends the loop over
        /// addresses, whatever the reply contains.
        /// </summary>
        private void SocketEODThreadFunction()
        {
            string serverName = Thread.CurrentThread.Name;
            if(serverName != null)
            {
                ServerAddress[] serverAddresses = GetServerAddresses(serverName);
                if(serverAddresses != null)
                {
                    System.Net.IPAddress[] hostaddresses;
                    System.Net.Sockets.Socket socket = null;
                    String svcDate;
                    StringBuilder headersb;
                    Byte[] buffer;
                    SimpleHttpResponseParser parser;
                    Byte[] data;
                    Int32 rsplen;
                    foreach(ServerAddress sa in serverAddresses)
                    {
                        try
                        {
                            // Resolves host names and literal IPs alike; an empty result skips to
                            // the next address.
                            hostaddresses = System.Net.Dns.GetHostAddresses(sa.Address);
                            if (null != hostaddresses && 0 < hostaddresses.Length)
                            {
                                //Create new socket
            		            socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

    	                        //Disable Nagle on the sending socket
            		            socket.Blocking = true;
                                // Nagle is off so the small request goes out at once. Timeouts are
                                // 20 000 ms each way; in blocking mode a timeout raises
                                // SocketException, which the catch logs.
                                socket.NoDelay = true;
    		                    socket.ReceiveTimeout = 20000;
    		                    socket.SendTimeout = 20000;
    		                    //Connect to the remote host
    		                    socket.Connect(hostaddresses, sa.Port);

                                // Formatted as in the HttpWebRequest path; the hash below is
                                // computed over this exact string.
                                DateTime utcnow = DateTime.Now;
                                utcnow = DateTime.SpecifyKind(utcnow.ToUniversalTime(), DateTimeKind.Utc);
                                svcDate = utcnow.ToString("r", CultureInfo.InvariantCulture);
                                //Assemble Header
                                headersb = new StringBuilder();
                                // Request line and headers are written by hand, each ending in
                                // CRLF, with an empty line closing the header block; no body is
                                // sent.
                                headersb.Append("GET ");
                                headersb.Append("/client/EOD");
                                headersb.Append(" HTTP/1.1\r\n");
                                headersb.Append("Accept-Language: ");
                                switch(language)
                                {
                                    case Languages.English:
                                    default:
                                        headersb.Append("en\r\n");
                                        break;
                                    case Languages.Nederlands:
                                        headersb.Append("nl\r\n");
                                        break;
                                    case Languages.Français:
                                        headersb.Append("fr\r\n");
                                        break;
                                    case Languages.Deutsch:
                                        headersb.Append("de\r\n");
                                        break;
                                }
                                headersb.Append("Date: ");
                                headersb.Append(svcDate);
                                headersb.Append("\r\n");
                                headersb.Append("Authorization: FDM ");
                                headersb.Append(RestAuthentication.CreateHash("GET", svcDate, salt, String.Empty));
                                headersb.Append("\r\n");
                                headersb.Append("Host: ");
                                headersb.Append(sa.Address);
                                // The port is added to Host only when it isn't 80, e.g. port 8080
                                // gives "Host: <address>:8080".
                                if(80 != sa.Port)
                                {
                                    headersb.Append(":");
                                    headersb.Append(sa.Port);
                                }
                                headersb.Append("\r\n");
                                // Asks the server to close after replying, so a zero-byte Receive
                                // marks the end even if the parser never completes.
                                headersb.Append("Connection: Close\r\n");
                                headersb.Append("\r\n");

                                //Send Header
                                buffer = Encoding.UTF8.GetBytes(headersb.ToString());
                                // Proceeds only if Send reports every byte written; a short send
                                // falls through, the finally block closes the socket and the next
                                // address is tried.
                                if (buffer.Length == socket.Send(buffer, SocketFlags.None))
                                {
                                    parser = new SimpleHttpResponseParser();
                                    data = new Byte[4096];

                                    // Reads into one reused 4096-byte buffer; each chunk goes to
                                    // the parser before the next read overwrites it. The loop
                                    // stops when Receive returns 0 (peer closed) or the parser
                                    // reports completion.
                                    rsplen = socket.Receive(data, SocketFlags.None);
                                    parser.ParseBytes(data, 0, rsplen);
                                    while (0 < rsplen && !parser.IsComplete)
                                    {
                                        rsplen = socket.Receive(data, SocketFlags.None);
                                        parser.ParseBytes(data, 0, rsplen);
                                    }

                                    // The parsed response is not inspected; having received it
                                    // ends the broadcast for this server.
                                    break;
                                }
                            }
                            else
                            {
                                // continue still runs the finally block below before the next
                                // address.
                                continue;
                            }
                        }
                        catch(Exception ex)
                        {
                            Log.Debug(ex);
                        }
                        finally
                        {
                            // Closes the socket after each attempt, whether it succeeded or threw.
                            if (socket != null)
                                socket.Close();
                        }
                    }
                }
            }		
            // Removal under the same lock that BroadcastEOD holds while adding threads.
            lock (eodthreads)
            {
                if(eodthreads.Contains(Thread.CurrentThread))
                {
                    eodthreads.Remove(Thread.CurrentThread);
                }
            }
        }
        /// <summary>
        /// Running EOD threads; BroadcastEOD adds them and each thread removes itself, both under
        /// this list's lock.
        /// </summary>
        private List<Thread> eodthreads;

        /// <summary>
        /// Reads the client key and, if the process has no server names yet for its GUID, builds
        /// the shared name and address tables from the key's server list. The check and the build
        /// both hold the serverNames lock, with serverAddresses locked inside it, so concurrent
        /// constructors for one key file build the tables once. Later clients with the same GUID
        /// reuse what the first one built.
        /// </summary>
        private FDMClient(KeyFile Key, Languages Language)
        {
            ClientKeyDTO keyDTO = Key.GetClientKeyDTO();

            keyFile = Key;
            keyFileGUID = keyDTO.KeyFileGUID;
            salt = keyDTO.FDMAuthorizationSalt;
            language = Language;
            asyncOperations = new List<IAsyncResult>();
            // The initial mode comes from the static KeyFile.WebBrowserMode, not from the Key
            // instance.
            webbrowsermode = KeyFile.WebBrowserMode;
            lasttargetserver = String.Empty;
            eodthreads = new List<Thread>();

            List<string> lServerNames;
            List<ServerAddress> lServerAddresses;
            string serverName;
            string hostname;
            ServerAddress sa;
            List<int> ports;
            ClientKeyServerAddressDTO csad;
            ServerAddress lbsa;
            lock (serverNames)
            {
                if(!serverNames.ContainsKey(keyFileGUID))
                {
                    lock (serverAddresses)
                    {
                        lServerNames = new List<string>();
                        foreach (ClientKeyServerDTO cs in keyDTO.Servers)
	                    {
	                        lServerAddresses = new List<ServerAddress>();
	                        // The part before the first backslash, lowercased, e.g. "POS01\FDM"
	                        // gives "pos01". It is compared with the lowercased machine name to
	                        // tell whether the server runs on this machine.
	                        serverName = cs.ServerName.Split('\\')[0].ToLowerInvariant();
	                        hostname = Environment.MachineName.ToLowerInvariant();
    	                    foreach (ClientKeyServerAddressDTO csa in cs.Addresses)
	                        {
    	                        sa = null;
	                            // DNS, IPv4 and IPv6 entries are kept; loopback entries only when
	                            // the server is this machine. Any other AddressType leaves sa null
	                            // and is skipped.
	                            switch(csa.AddressType)
	                            {
	                                case "DNS":
	                                case "IPv4":
	                                case "IPv6":
    	                                sa = new ServerAddress(cs.ServerName, csa); 
	                                    break;

	                                case "LoopbackIPv4":
	                                case "LoopbackIPv6":
    	                                if(serverName == hostname)
	                                    {
	                                        sa = new ServerAddress(cs.ServerName, csa); 
	                                    }
	                                    break;
	                            }
    	                        // Duplicates are dropped using ServerAddress's own equality.
    	                        if(null != sa && !lServerAddresses.Contains(sa))
	                            {
	                                lServerAddresses.Add(sa);
	                            }
	                        }
	                        if(serverName == hostname)
	                        {
	                            ports = new List<int>();
    	                        foreach(ServerAddress a in lServerAddresses)
	                            {
	                                if(!ports.Contains(a.Port))
	                                {
	                                    ports.Add(a.Port);
	                                }
	                            }
	                            foreach(int p in ports)
	                            {
	                                csad = DTOHelper.Init(new ClientKeyServerAddressDTO());
                        	        csad.Address = "127.0.0.1";
                        	        csad.Port = p;
                        	        csad.AddressType = "LoopbackIPv4";
                        	        lbsa = new ServerAddress(cs.ServerName, csad);
    	                            if(!lServerAddresses.Contains(lbsa))
	                                {
	                                    lServerAddresses.Add(lbsa);
	                                }
	                            }
	                        }
	                        // A server with no usable address is left out of both tables.
	                        if(0 != lServerAddresses.Count)
	                        {
	                            lServerNames.Add(cs.ServerName);
                                // Stored under GUID plus the full server name; Dictionary.Add
                                // throws ArgumentException if two servers in the key share a name.
                                serverAddresses.Add(BuildKey(keyFileGUID, cs.ServerName), lServerAddresses);
                            }
	                    }
	                    // The GUID gets an entry only if at least one server has addresses;
	                    // otherwise serverNames still lacks it and the next constructor for this
	                    // key file repeats the build.
	                    if(0 != lServerNames.Count)
	                    {
                            serverNames.Add(keyFileGUID, lServerNames);
	                    }
	                }
                }
            }
        }

        /// <summary>
        /// Rejects a null key, and any Language value not defined in the enum, before constructing.
        /// </summary>
        public static FDMClient CreateClient(KeyFile Key, Languages Language)
        {
            if (null == Key)
            {
                throw new ArgumentNullException("Key");
            }

            if (!Enum.IsDefined(typeof(Languages), Language))
            {
                throw new ArgumentOutOfRangeException("Language");
            }

            return new FDMClient(Key, Language);
        }
        /// <summary>
        /// Same as the two-argument form with English.
        /// </summary>
        public static FDMClient CreateClient(KeyFile Key)
        {
            if (null == Key)
            {
                throw new ArgumentNullException("Key");
            }

            return new FDMClient(Key, Languages.English);
        }

        public KeyFile Key
        {
            get { return this.keyFile; }
        }

        public Languages Language
        {
            get
            {
                return language;
            }
            // Values outside the four listed languages are ignored and leave the current language
            // as it was, while CreateClient throws for undefined values.
            set
            {
                switch (value)
                {
                    case Languages.English:
                    case Languages.Nederlands:
                    case Languages.Français:
                    case Languages.Deutsch:
                        language = value;
                        break;
                    default:
                        break;
                }
            }
        }

	    public Boolean WebBrowserMode
	    {
	        get
	        {
	            return webbrowsermode;
	        }
	        set
	        {
	            webbrowsermode = value;
	        }
	    }

        /// <summary>
        /// Starts the async operation with no callback, blocks until its wait handle is signaled,
        /// then collects the result through EndHashAndSign, which also removes it from
        /// asyncOperations.
        /// </summary>
        public PosEventSignResult HashAndSign(PosEvent Event)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            try
            {
                IAsyncResult result = BeginHashAndSign(Event, null, null);
                result.AsyncWaitHandle.WaitOne();
                return this.EndHashAndSign(result);
            }
            catch(Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// A HashAndSignException with an inner exception is replaced by that inner exception, so
        /// COM callers see the underlying error; without one it is rethrown as is. Other exceptions
        /// pass through.
        /// </summary>
        PosEventSignResult IFDMClient.HashAndSign1(PosEvent Event)
        {
            try
            {
                return HashAndSign(Event);
            }
            catch (HashAndSignException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Clock on/off counterpart of the PosEvent overload, finished by the same EndHashAndSign.
        /// </summary>
        public PosEventSignResult HashAndSign(ClockOnOffEvent Event)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            try
            {
                IAsyncResult result = BeginHashAndSign(Event, null, null);
                result.AsyncWaitHandle.WaitOne();
                return this.EndHashAndSign(result);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unwraps HashAndSignException in the same way as HashAndSign1.
        /// </summary>
        PosEventSignResult IFDMClient.HashAndSign2(ClockOnOffEvent Event)
        {
            try
            {
                return HashAndSign(Event);
            }
            catch (HashAndSignException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Blocking form built on BeginOpenDrawer and EndOpenDrawer.
        /// </summary>
        public OpenDrawerResult OpenDrawer(OpenDrawerEvent Event)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            try
            {
                IAsyncResult result = BeginOpenDrawer(Event, null, null);
                result.AsyncWaitHandle.WaitOne();
                return this.EndOpenDrawer(result);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unwraps OpenDrawerException to its inner exception for COM callers.
        /// </summary>
        OpenDrawerResult IFDMClient.OpenDrawer(OpenDrawerEvent Event)
        {
            try
            {
                return OpenDrawer(Event);
            }
            catch (OpenDrawerException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Blocking form built on BeginDrawerInOut and EndDrawerInOut.
        /// </summary>
        public DrawerInOutResult DrawerInOut(DrawerInOutEvent Event)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            try
            {
                IAsyncResult result = BeginDrawerInOut(Event, null, null);
                result.AsyncWaitHandle.WaitOne();
                return this.EndDrawerInOut(result);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unwraps DrawerInOutException to its inner exception for COM callers.
        /// </summary>
        DrawerInOutResult IFDMClient.DrawerInOut(DrawerInOutEvent Event)
        {
            try
            {
                return DrawerInOut(Event);
            }
            catch (DrawerInOutException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Blocking form built on BeginNOP and EndNOP.
        /// </summary>
        public NoOperationResult NOP(NoOperationEvent Event)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            try
            {
                IAsyncResult result = BeginNOP(Event, null, null);
                result.AsyncWaitHandle.WaitOne();
                return this.EndNOP(result);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unwraps NoOperationException to its inner exception for COM callers.
        /// </summary>
        NoOperationResult IFDMClient.NOP(NoOperationEvent Event)
        {
            try
            {
                return NOP(Event);
            }
            catch (NoOperationException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Blocking form built on BeginGetXZReports; DateTime is a value type, so there is no null
        /// check.
        /// </summary>
        public String GetXZReports(DateTime Date)
        {
            try
            {
                IAsyncResult result = BeginGetXZReports(Date, null, null);
                result.AsyncWaitHandle.WaitOne();
                return EndGetXZReports(result);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// No exception type is unwrapped for this operation.
        /// </summary>
        String IFDMClient.GetXZReports(DateTime Date)
        {
            try
            {
                return GetXZReports(Date);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Builds the async result from this client, a new PosEvent constructed from the caller's
        /// event, the callback, the state and the salt, and records it in asyncOperations. Creating
        /// and recording both happen inside the lock.
        /// </summary>
        public IAsyncResult BeginHashAndSign(PosEvent Event, AsyncCallback Callback, Object State)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            IAsyncResult result;
            lock (asyncOperations)
            {
                result = new HashAndSignAsyncResult(this, new PosEvent(Event), Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        /// <summary>
        /// The COMAsyncResult is created first so its CallbackHandler can be registered as the .NET
        /// callback with itself as state. The inner IAsyncResult is then attached, and
        /// SetIAsyncResult's return value goes back to COM.
        /// </summary>
        COMAsyncResult IFDMClient.BeginHashAndSign1(PosEvent Event, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginHashAndSign(Event, new AsyncCallback(result.CallbackHandler), result));
        }
        
        /// <summary>
        /// Both overloads produce HashAndSignAsyncResult, so EndHashAndSign finishes either.
        /// </summary>
        public IAsyncResult BeginHashAndSign(ClockOnOffEvent Event, AsyncCallback Callback, Object State)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            IAsyncResult result;
            lock (asyncOperations)
            {
                result = new HashAndSignAsyncResult(this, new ClockOnOffEvent(Event), Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        COMAsyncResult IFDMClient.BeginHashAndSign2(ClockOnOffEvent Event, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginHashAndSign(Event, new AsyncCallback(result.CallbackHandler), result));
        }

        /// <summary>
        /// Accepts only results from a BeginHashAndSign overload and throws ArgumentException for
        /// any other. It drops the entry from asyncOperations before waiting, then blocks until
        /// completion and returns GetSignResult. On a second call for the same result the entry is
        /// already gone, so only the wait and fetch repeat.
        /// </summary>
        public PosEventSignResult EndHashAndSign(IAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            HashAndSignAsyncResult result = ar as HashAndSignAsyncResult;
            if (null == result)
            {
                throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginHashAndSign.", "ar");
            }

            try
            {
                lock (asyncOperations)
                {
                    if (asyncOperations.Contains(ar))
                    {
                        asyncOperations.Remove(ar);
                    }
                }
                if (result.AsyncWaitHandle.WaitOne())
                {
                	return result.GetSignResult();
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Reached only when WaitOne returns false.
            return null;
        }
        /// <summary>
        /// Passes the inner IAsyncResult on and unwraps HashAndSignException as HashAndSign1 does.
        /// </summary>
        PosEventSignResult IFDMClient.EndHashAndSign(COMAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            try
            {
                return EndHashAndSign(ar.IAsyncResult);
            }
            catch (HashAndSignException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Records an OpenDrawerAsyncResult, built from a new OpenDrawerEvent made from the
        /// caller's event, inside the asyncOperations lock.
        /// </summary>
        public IAsyncResult BeginOpenDrawer(OpenDrawerEvent Event, AsyncCallback Callback, Object State)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            IAsyncResult result;
            lock (asyncOperations)
            {
                result = new OpenDrawerAsyncResult(this, new OpenDrawerEvent(Event), Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        /// <summary>
        /// Same callback adaptation as BeginHashAndSign1.
        /// </summary>
        COMAsyncResult IFDMClient.BeginOpenDrawer(OpenDrawerEvent Event, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginOpenDrawer(Event, new AsyncCallback(result.CallbackHandler), result));
        }

        /// <summary>
        /// Accepts only OpenDrawerAsyncResult; removes it from asyncOperations, waits, then returns
        /// GetOpenDrawerResult.
        /// </summary>
        public OpenDrawerResult EndOpenDrawer(IAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            OpenDrawerAsyncResult result = ar as OpenDrawerAsyncResult;
            if (null == result)
            {
                throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginOpenDrawer.", "ar");
            }

            try
            {
                lock (asyncOperations)
                {
                    if (asyncOperations.Contains(ar))
                    {
                        asyncOperations.Remove(ar);
                    }
                }
                if (result.AsyncWaitHandle.WaitOne())
                {
                	return result.GetOpenDrawerResult();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }
        /// <summary>
        /// Passes the inner IAsyncResult on and unwraps OpenDrawerException.
        /// </summary>
        OpenDrawerResult IFDMClient.EndOpenDrawer(COMAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            try
            {
                return EndOpenDrawer(ar.IAsyncResult);
            }
            catch (OpenDrawerException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Records a DrawerInOutAsyncResult, built from a new DrawerInOutEvent made from the
        /// caller's event, inside the asyncOperations lock.
        /// </summary>
        public IAsyncResult BeginDrawerInOut(DrawerInOutEvent Event, AsyncCallback Callback, Object State)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            IAsyncResult result;
            lock (asyncOperations)
            {
                result = new DrawerInOutAsyncResult(this, new DrawerInOutEvent(Event), Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        /// <summary>
        /// Same callback adaptation as BeginHashAndSign1.
        /// </summary>
        COMAsyncResult IFDMClient.BeginDrawerInOut(DrawerInOutEvent Event, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginDrawerInOut(Event, new AsyncCallback(result.CallbackHandler), result));
        }

        /// <summary>
        /// Accepts only DrawerInOutAsyncResult; removes it from asyncOperations, waits, then
        /// returns GetDrawerInOutResult.
        /// </summary>
        public DrawerInOutResult EndDrawerInOut(IAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            DrawerInOutAsyncResult result = ar as DrawerInOutAsyncResult;
            if (null == result)
            {
                throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginDrawerInOut.", "ar");
            }

            try
            {
                lock (asyncOperations)
                {
                    if (asyncOperations.Contains(ar))
                    {
                        asyncOperations.Remove(ar);
                    }
                }
                if (result.AsyncWaitHandle.WaitOne())
                {
                	return result.GetDrawerInOutResult();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }
        /// <summary>
        /// Passes the inner IAsyncResult on and unwraps DrawerInOutException.
        /// </summary>
        DrawerInOutResult IFDMClient.EndDrawerInOut(COMAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            try
            {
                return EndDrawerInOut(ar.IAsyncResult);
            }
            catch (DrawerInOutException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Records a NoOperationAsyncResult, built from a new NoOperationEvent made from the
        /// caller's event, inside the asyncOperations lock.
        /// </summary>
        public IAsyncResult BeginNOP(NoOperationEvent Event, AsyncCallback Callback, Object State)
        {
            if (null == Event)
            {
                throw new ArgumentNullException("Event");
            }

            IAsyncResult result;
            lock (asyncOperations)
            {
                result = new NoOperationAsyncResult(this, new NoOperationEvent(Event), Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        /// <summary>
        /// Same callback adaptation as BeginHashAndSign1.
        /// </summary>
        COMAsyncResult IFDMClient.BeginNOP(NoOperationEvent Event, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginNOP(Event, new AsyncCallback(result.CallbackHandler), result));
        }

        /// <summary>
        /// Accepts only NoOperationAsyncResult; removes it from asyncOperations, waits, then
        /// returns GetNoOperationResult.
        /// </summary>
        public NoOperationResult EndNOP(IAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            NoOperationAsyncResult result = ar as NoOperationAsyncResult;
            if (null == result)
            {
                throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginNOP.", "ar");
            }

            try
            {
                lock (asyncOperations)
                {
                    if (asyncOperations.Contains(ar))
                    {
                        asyncOperations.Remove(ar);
                    }
                }
                if (result.AsyncWaitHandle.WaitOne())
                {
                	return result.GetNoOperationResult();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }
        /// <summary>
        /// Passes the inner IAsyncResult on and unwraps NoOperationException.
        /// </summary>
        NoOperationResult IFDMClient.EndNOP(COMAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            try
            {
                return EndNOP(ar.IAsyncResult);
            }
            catch (NoOperationException e)
            {
                if (null != e.InnerException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Passes the date straight to GetXZReportsAsyncResult; nothing is validated here.
        /// </summary>
        public IAsyncResult BeginGetXZReports(DateTime Date, AsyncCallback Callback, Object State)
        {
            IAsyncResult result;

            lock (asyncOperations)
            {
                result = new GetXZReportsAsyncResult(this, Date, Callback, State, this.salt);
                asyncOperations.Add(result);
            }
            return result;
        }
        /// <summary>
        /// Same callback adaptation as BeginHashAndSign1.
        /// </summary>
        COMAsyncResult IFDMClient.BeginGetXZReports(DateTime Date, ICOMAsyncCallback Callback, Object State)
        {
            COMAsyncResult result = new COMAsyncResult(Callback, State);
            return result.SetIAsyncResult(BeginGetXZReports(Date, new AsyncCallback(result.CallbackHandler), result));
        }
        
        /// <summary>
        /// Accepts only GetXZReportsAsyncResult; removes it from asyncOperations, waits, then
        /// returns GetData.
        /// </summary>
        public String EndGetXZReports(IAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            GetXZReportsAsyncResult result = ar as GetXZReportsAsyncResult;
            if (null == result)
            {
                throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginGetXZReports.", "ar");
            }

            try
            {
                lock (asyncOperations)
                {
                    if (asyncOperations.Contains(ar))
                    {
                        asyncOperations.Remove(ar);
                    }
                }
                if (result.AsyncWaitHandle.WaitOne())
                {
                	return result.GetData();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;		
        }
        /// <summary>
        /// Exceptions reach COM callers unchanged; nothing is unwrapped here.
        /// </summary>
        String IFDMClient.EndGetXZReports(COMAsyncResult ar)
        {
            if (null == ar)
            {
                throw new ArgumentNullException("ar");
            }

            try
            {
                return EndGetXZReports(ar.IAsyncResult);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns this key file's server names with preferred ones moved to the front, or null
        /// when none were stored. A server remembered for this POS serial and terminal wins.
        /// Without one, servers named after this machine, equal to the machine name or starting
        /// with machine name plus backslash, are preferred. Each preferred name is inserted at
        /// index 0, so among several matches the last one in key order comes first.
        /// </summary>
        internal String[] GetServerNames(String POSSerialNumber, String TerminalId)
        {
            string hostname = null;
            string fqdnetbios = null;
            string targetServer = null;
            lock (targetServers)
            {
                if (!targetServers.TryGetValue(BuildKey(keyFileGUID, POSSerialNumber, TerminalId), out targetServer))
                {
                    targetServer = null;
                    // hostname is set only when no target is remembered, so the machine-name rule
                    // applies only in that case.
                    hostname = Environment.MachineName;
                    if (null != hostname)
                    {
                        fqdnetbios = hostname + "\\";
                    }
                }
            }

            lock (serverNames)
            {
    	        List<String> list;
    	        if(serverNames.TryGetValue(keyFileGUID, out list))
    	        {
    	            List<String> sortedlist = new List<String>();
    	            foreach(String n in list)
    	        	{

    	        		// Comparisons ignore case. With targetServer null, the final equality
    	        		// cannot match a non-null name. Example: machine POS01 with servers
    	        		// "pos01\FDM" and "SRV2" gives ["pos01\FDM", "SRV2"].
    	        		if(null == targetServer && null != hostname && (String.Equals(n, hostname, StringComparison.InvariantCultureIgnoreCase)
                            || n.StartsWith(fqdnetbios, StringComparison.InvariantCultureIgnoreCase)) || n == targetServer)
    	        		{
    	                    sortedlist.Insert(0, n);
    	        		}
        	        	else
    	        		{
    	                    sortedlist.Add(n);
    	        		}
    	            }
    	            return sortedlist.ToArray();
    	        }
    	        else
    	        {
    	            return null;
    	        }
            }
        }
        /// <summary>
        /// Used by BroadcastEOD; returns a new array and leaves the shared list in its order,
        /// moving the server last passed to SetTargetServer on this instance to the front.
        /// </summary>
        internal String[] GetServerNames()
        {
            lock (serverNames)
            {
                List<String> servers;
                if (serverNames.TryGetValue(keyFileGUID, out servers))
                {
                    List<String> sortedservers = new List<String>();
                    foreach (String n in servers)
                    {
                        if (n == lasttargetserver)
                        {
                            sortedservers.Insert(0, n);
                        }
                        else
                        {
                            sortedservers.Add(n);
                        }
                    }
                    return sortedservers.ToArray();
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Records ServerName for this instance's EOD ordering and in the shared table under GUID,
        /// serial and terminal, replacing any earlier entry for that pair.
        /// </summary>
        internal void SetTargetServer(String POSSerialNumber, String TerminalId, String ServerName)
        {
            String key = BuildKey(keyFileGUID, POSSerialNumber, TerminalId);
            lasttargetserver = ServerName;
            lock (targetServers)
            {
                if(targetServers.ContainsKey(key))
                {
                    targetServers[key] = ServerName;
                }
                else
                {
                    targetServers.Add(key, ServerName);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the shared list as an array, in its current order, or null for an
        /// unknown server, so callers can walk it while the stored list is reordered.
        /// </summary>
        internal ServerAddress[] GetServerAddresses(String ServerName)
        {
            lock (serverAddresses)
            {
    	        List<ServerAddress> addresses;
    	        if(serverAddresses.TryGetValue(BuildKey(keyFileGUID, ServerName), out addresses))
    	        {
    	            return addresses.ToArray();
    	        }
    	        else
    	        {
    	            return null;
    	        }
    		}
        }
        /// <summary>
        /// Moves PreferredAddress to the front of the shared list if it is present and not already
        /// first, matching by ServerAddress equality; unknown servers or addresses are ignored. The
        /// new order applies to every client of the same key file.
        /// </summary>
        internal void SetPreferredServerAddress(String ServerName, ServerAddress PreferredAddress)
        {
            lock (serverAddresses)
            {
                List<ServerAddress> addresses;
                if (serverAddresses.TryGetValue(BuildKey(keyFileGUID, ServerName), out addresses))
                {
                    if (addresses.Contains(PreferredAddress) && addresses.IndexOf(PreferredAddress) != 0)
                    {
                        addresses.Remove(PreferredAddress);
                        addresses.Insert(0, PreferredAddress);
                    }
                }
            }
        }
        
        /// <summary>
        /// Composite dictionary key, e.g. ("g1", "SRV2") gives "P1:g1|P2:SRV2"; a null part appends
        /// nothing.
        /// </summary>
        private String BuildKey(String Part1, String Part2)
        {
            StringBuilder sb = new System.Text.StringBuilder();
        	sb.Append("P1:");
            sb.Append(Part1);
        	sb.Append("|P2:");
            sb.Append(Part2);
            return sb.ToString();
        }
        /// <summary>
        /// Three-part form, e.g. ("g1", "S123", "T1") gives "P1:g1|P2:S123|P3:T1".
        /// </summary>
        private String BuildKey(String Part1, String Part2, String Part3)
        {
            StringBuilder sb = new System.Text.StringBuilder();
        	sb.Append("P1:");
            sb.Append(Part1);
        	sb.Append("|P2:");
            sb.Append(Part2);
		    sb.Append("|P3:");
            sb.Append(Part3);
            return sb.ToString();
        }
    }
}
