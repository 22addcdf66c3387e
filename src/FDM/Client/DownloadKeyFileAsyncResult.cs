using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;
using FDM.JSON;
using FDM.Rest;
using FDM.DTO;
using FDM.Client.COMInterface;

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
        private Languages language = KeyFile.Language;
        private ManualResetEvent waithandle = null;
        private bool completed = false;
        private Thread downloadthread = null;
        private Exception innerException = null;
        private KeyFile result = null;

        internal DownloadKeyFileAsyncResult(string[] URLs, string Username, string Password, string Salt, string PassPhrase, AsyncCallback Callback, object State)
        {
            this.urls = URLs; // keep in order!
            this.username = Username;
            this.password = Password;
            this.salt = Salt;
            this.passphrase = PassPhrase;
            this.callback = Callback;
            this.state = State;

            if (KeyFile.WebBrowserMode) downloadthread = new Thread(WebRequestThreadFunction);
            else downloadthread = new Thread(SocketThreadFunction);
            downloadthread.SetApartmentState(ApartmentState.STA);
            downloadthread.Name = "KeyFile download thread.";
            downloadthread.IsBackground = true;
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
                    if (ips == null || ips.Length == 0) break;

                    socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    socket.Blocking = true;
                    socket.NoDelay = true;
                    socket.ReceiveTimeout = 20000;
                    socket.SendTimeout = 20000;
                    socket.Connect(ips, uri.Port);

                    string datestring = System.DateTime.Now.ToUniversalTime().ToUniversalTime().ToString("r", System.Globalization.CultureInfo.InvariantCulture);

                    StringBuilder sb = new StringBuilder();

                    sb.Append("GET /client/KeyFile");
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
                    if (80 != uri.Port) { sb.Append(":"); sb.Append(uri.Port); }
                    sb.Append("\r\n");
                    sb.Append("Connection: Close\r\n");
                    sb.Append("\r\n");
                    byte[] data = Encoding.UTF8.GetBytes(sb.ToString());

                    if (data.Length == socket.Send(data, System.Net.Sockets.SocketFlags.None))
                    {
                        SimpleHttpResponseParser parser = new SimpleHttpResponseParser();
                        byte[] buffer = new byte[4096];
                        int rx = socket.Receive(buffer, System.Net.Sockets.SocketFlags.None);
                        parser.ParseBytes(buffer, 0, rx);
                        while (rx > 0 && !parser.IsComplete)
                        {
                            rx = socket.Receive(buffer, System.Net.Sockets.SocketFlags.None);
                            parser.ParseBytes(buffer, 0, rx);
                        }
                        if (parser.IsComplete && System.Net.HttpStatusCode.OK == parser.StatusCode)
                        {
                            RestStringReplyDTO reply;
                            if (FDM.JSON.Decoder.TryDecode(parser.GetBody(), out reply))
                            {
                                if (reply.ResponseStatus)
                                {
                                    if (salt != null)
                                    {
                                        string keyfiledata = Encryption.Decrypt(reply.Data, salt);
                                        if (!keyfiledata.IsNullOrWhiteSpace() )
                                        {
                                            if (KeyFile.TryCreateFromString(Encryption.Encrypt(keyfiledata, passphrase), passphrase, out result))
                                            {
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

            if (innerException == null) innerException = ex;
            CompleteRequest();
        }

        private void WebRequestThreadFunction()
        {
            Exception ex = null;
            
            foreach (string baseurl in urls)
            {
                string url = baseurl + "/client/KeyFile";
                if (salt == null && !passphrase.IsNullOrWhiteSpace()) // not for FDM 3.0 protocol
                    url = url + "/" + System.Web.HttpUtility.UrlEncode(passphrase);

                try
                {
                    string datestring = System.DateTime.Now.ToUniversalTime().ToUniversalTime().ToString("r", System.Globalization.CultureInfo.InvariantCulture);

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

                    WebResponse response = downloadrequest.GetResponse2();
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
                lock (this) if (waithandle == null) waithandle = new ManualResetEvent(IsCompleted);
                return waithandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }

        private void CompleteRequest()
        {
            lock (this) { completed = true; if (waithandle != null) waithandle.Set(); }
            if (callback != null) callback.Invoke(this);
        }

        #endregion

        internal KeyFile GetKeyFile()
        {
            if (innerException != null) throw new DownloadKeyFileException(innerException);
            return result;
        }
    }

    #region COM visible classes

    /// <summary>
    /// receipt signature
    /// </summary>
    [System.Runtime.InteropServices.Guid("48B81A56-86EF-48D5-A5C1-BEFC199E519A")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.ReceiptSignature")]
    public sealed class ReceiptSignature : IReceiptSignature
    {
        private HashedAndSignedDTO dto = null;

        /// <summary>
        /// Internal constructor (!)
        /// </summary>
        /// <param name="DTO"></param>
        internal ReceiptSignature(HashedAndSignedDTO DTO)
        {
            if (null != DTO) { dto = DTO; }
            else { dto = DTOHelper.Init(new HashedAndSignedDTO()); }
        }

        /// <summary>
        /// Internal constructor (for clocking replies)
        /// </summary>
        /// <param name="DTO"></param>
        internal ReceiptSignature(ClockedOnOffDTO DTO)
        {
            dto = DTOHelper.Init(new HashedAndSignedDTO());
            if (null == DTO) return;

            dto.EventLabel = DTO.EventLabel;
            dto.EventTicketCounter = DTO.EventTicketCounter;
            dto.FDMSerialNumber = DTO.FDMSerialNumber;
            dto.OperatorId = DTO.OperatorId;
            dto.PluHash = DTO.PluHash;
            dto.POSSerialNumber = DTO.POSSerialNumber;
            dto.Signature = DTO.Signature;
            dto.SignedDateTime = DTO.SignedDateTime;
            dto.TerminalId = DTO.TerminalId;
            dto.TotalTicketCounter = DTO.TotalTicketCounter;
            dto.TransactionDateTime = DTO.TransactionDateTime;
            dto.TransactionNumber = DTO.TransactionNumber;
            dto.VatSplit = DTO.VatSplit;
            dto.VSCIdentificationNumber = DTO.VSCIdentificationNumber;
        }

        /// <summary>
        /// plu hash (short version)
        /// </summary>
        public string PrintPluHash { get { return dto.PluHash.IsNullOrWhiteSpace() ? string.Empty : dto.PluHash.Substring(Math.Max(0, dto.PluHash.Length - 8)); } }

        /// <summary>
        /// plu hash (full version)
        /// </summary>
        public string FullPluHash { get { return dto.PluHash.IsNullOrWhiteSpace() ? string.Empty : dto.PluHash; } }

        /// <summary>
        /// signed date time
        /// </summary>
        public DateTime SignDateTime { get { return dto.SignedDateTime; } }

        /// <summary>
        /// event ticket number
        /// </summary>
        public int TicketNumber { get { return dto.EventTicketCounter; } }

        /// <summary>
        /// "total" ticket number
        /// </summary>
        public int TicketCount { get { return dto.TotalTicketCounter; } }

        /// <summary>
        /// event type ("NS" or "NR" or ...)
        /// </summary>
        public string PrintEventType { get { return dto.EventLabel.IsNullOrWhiteSpace() ? string.Empty : dto.EventLabel; } }

        /// <summary>
        /// event type
        /// </summary>
        public EventTypes EventType { get { return FDM.Client.EventType.Convert(dto.EventLabel); } }

        /// <summary>
        /// fdm serial number
        /// </summary>
        public string FDMSerialNumber { get { return dto.FDMSerialNumber.IsNullOrWhiteSpace() ? string.Empty : dto.FDMSerialNumber; } }

        /// <summary>
        /// vsc id
        /// </summary>
        public string VSCIdentificationNumber { get { return dto.VSCIdentificationNumber.IsNullOrWhiteSpace() ? string.Empty : dto.VSCIdentificationNumber; } }

        /// <summary>
        /// signature string
        /// </summary>
        public string Signature
        {
            get
            {
                switch (FDM.Client.EventType.Convert(dto.EventLabel))
                {
                    case EventTypes.NS:
                    case EventTypes.NR:
                        return dto.Signature;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            ReceiptSignature instance = obj as ReceiptSignature;
            if (instance == null) return false;
            return DTOHelper.Equals(this.dto, instance.dto);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this.dto).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.dto);
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }
    }

    /// <summary>
    /// errors
    /// </summary>
    [System.Runtime.InteropServices.Guid("6E10D7F7-4548-44D4-A530-C2E90149FCF8")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.Error")]
    public sealed class Error : IError
    {
        private RestErrorDTO error = null;

        /// <summary>
        /// internal constructor (!)
        /// </summary>
        /// <param name="E"></param>
        internal Error(RestErrorDTO E)
        {
            error = E == null ? DTOHelper.Init(new RestErrorDTO()) : DTOHelper.Clone(E);
        }

        /// <summary>
        /// error code
        /// </summary>
        public int ErrorCode
        {
            get { return error.Code; }
        }

        /// <summary>
        /// error message
        /// </summary>
        public string ErrorMessage
        {
            get { return error.Message; }
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            Error instance = obj as Error;
            if (instance == null) return false;
            return DTOHelper.Equals(this.error, instance.error);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this.error).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.error);
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }
    }

    /// <summary>
    /// Result of signing (for a pos event or clock event).
    /// </summary>
    [System.Runtime.InteropServices.Guid("D51EAA5C-E0D6-4AA0-9038-54852B7C5599")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.PosEventSignResult")]
    public sealed class PosEventSignResult : IPosEventSignResult
    {
        private VATReceiptPrintingModes printVatReceipt = VATReceiptPrintingModes.Forbidden;
        private PosEvent posevent = null;
        private VATSplit[] vatsplit = null;
        private Error[] errors = null;
        private string json = null;
        private ReceiptSignature signature = null;
        private ClockingTypes clockingtype = ClockingTypes.Unknown;

        /// <summary>
        /// constructor for non-clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(PosEvent Event, RestErrorReplyDTO Reply)
        {
            posevent = Event;

            clockingtype = ClockingTypes.Unknown; // no clocking

            printVatReceipt = VATReceiptPrintingModes.Forbidden;

            if (Reply != null && !Reply.ResponseStatus && Reply.Errors != null && Reply.Errors.Count != 0)
            {
                errors = new Error[Reply.Errors.Count];
                for (int i = 0; i < Reply.Errors.Count; i++) errors[i] = new Error(Reply.Errors[i]);
            }
            else
            {
                errors = new Error[0];
            }

            signature = null;

            vatsplit = null;

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(ClockOnOffEvent Event, RestErrorReplyDTO Reply)
        {
            posevent = new PosEvent(Event.POSSerialNumber, Event.OperatorId, Event.OperatorName, Event.TransactionNumber, Event.TransactionDateTime);
            posevent.TerminalId = Event.TerminalId;
            posevent.TerminalName = Event.TerminalName;
            posevent.SetVatRate(Event.VatRateA, Event.VatRateB, Event.VatRateC, Event.VatRateD);
            posevent.IsFinalized = true;
            posevent.IsRefund = false;
            posevent.IsTrainingMode = false;
            posevent.DrawerOpen = false;

            clockingtype = Event.ClockingType;

            printVatReceipt = VATReceiptPrintingModes.Forbidden;

            if (Reply != null && !Reply.ResponseStatus && Reply.Errors != null && Reply.Errors.Count != 0)
            {
                errors = new Error[Reply.Errors.Count];
                for (int i = 0; i < Reply.Errors.Count; i++) errors[i] = new Error(Reply.Errors[i]);
            }
            else
            {
                errors = new Error[0];
            }

            signature = null;

            vatsplit = null;

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for non-clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(PosEvent Event, RestHashAndSignReplyDTO Reply, bool PossibleDuplicate)
        {
            posevent = Event;

            clockingtype = ClockingTypes.Unknown; // no clocking

            // this printing
            switch (EventType.Convert(Reply.Data.EventLabel))
            {
                case EventTypes.NS:
                case EventTypes.NR:
                    if (PossibleDuplicate)
                    {
                        printVatReceipt = VATReceiptPrintingModes.WarningPossibleDuplicate;
                    }
                    else
                    {
                        printVatReceipt = VATReceiptPrintingModes.Mandatory;
                    }
                    break;
                default:
                    printVatReceipt = VATReceiptPrintingModes.Forbidden;
                    break;
            }

            errors = null;

            signature = new ReceiptSignature(Reply.Data);

            vatsplit = FDM.Client.VATSplit.Create(Reply.Data.VatSplit);

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        /// <param name="PossibleDuplicate"></param>
        internal PosEventSignResult(ClockOnOffEvent Event, RestClockOnOffReplyDTO Reply, bool PossibleDuplicate)
        {
            posevent = new PosEvent(Event.POSSerialNumber, Event.OperatorId, Event.OperatorName, Event.TransactionNumber, Event.TransactionDateTime);
            posevent.TerminalId = Event.TerminalId;
            posevent.TerminalName = Event.TerminalName;
            posevent.SetVatRate(Event.VatRateA, Event.VatRateB, Event.VatRateC, Event.VatRateD);
            posevent.Products.Add(new ProductLine(Reply.Data.PluDescription, Reply.Data.PluDescription, 1, 0, Reply.Data.PluVatRateId));

            string eventlabel = Reply.Data.EventLabel + "  "; // add some padding...
            posevent.IsFinalized = eventlabel.StartsWith("N");
            posevent.IsRefund = eventlabel.Substring(1, 1) == "R";
            posevent.IsTrainingMode = eventlabel.StartsWith("T");
            posevent.DrawerOpen = false;

            clockingtype = Event.ClockingType;

            // this printing
            switch (EventType.Convert(Reply.Data.EventLabel))
            {
                case EventTypes.NS:
                case EventTypes.NR:
                    if (PossibleDuplicate)
                    {
                        printVatReceipt = VATReceiptPrintingModes.WarningPossibleDuplicate;
                    }
                    else
                    {
                        printVatReceipt = VATReceiptPrintingModes.Mandatory;
                    }
                    break;
                default:
                    printVatReceipt = VATReceiptPrintingModes.Forbidden;
                    break;
            }

            errors = null;

            signature = new ReceiptSignature(Reply.Data);

            vatsplit = FDM.Client.VATSplit.Create(Reply.Data.VatSplit);

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// determines printing options for the VAT receipt
        /// </summary>
        public VATReceiptPrintingModes VATReceiptPrintingMode { get { return printVatReceipt; } }

        /// <summary>
        /// VAT split info
        /// </summary>
        public VATSplit[] VATSplit { get { return vatsplit; } }

        /// <summary>
        /// Conveniency method to get total of split taxable amounts
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalTaxableAmount()
        {
            if (null == vatsplit || 0 == vatsplit.Length) return 0;
            decimal total = 0;
            foreach (VATSplit split in vatsplit) total += split.TaxableAmount;
            return total;
        }

        /// <summary>
        /// Conveniency method to get total of split vat amounts
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalVATAmount()
        {
            if (null == vatsplit || 0 == vatsplit.Length) return 0;
            decimal total = 0;
            foreach (VATSplit split in vatsplit) total += split.VATAmount;
            return total;
        }

        /// <summary>
        /// pos event
        /// </summary>
        public PosEvent Event { get { return new PosEvent(posevent); } }

        /// <summary>
        /// errors
        /// </summary>
        public bool HasErrors { get { return (null != errors); } }

        /// <summary>
        /// errors
        /// </summary>
        public Error[] Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// signature
        /// </summary>
        public bool HasSignature { get { return (null != signature); } }

        /// <summary>
        /// signature
        /// </summary>
        public ReceiptSignature Signature { get { return signature; } }

        /// <summary>
        /// clocking
        /// </summary>
        public bool IsClocking { get { return (ClockingTypes.Unknown != clockingtype); } }

        /// <summary>
        /// clocking type
        /// </summary>
        public ClockingTypes ClockingType { get { return clockingtype; } }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            PosEventSignResult instance = obj as PosEventSignResult;
            if (instance == null) return false;

            if ((null != this.signature && !this.signature.Equals(instance.signature)) || (null == this.signature && null != instance.signature)) return false;
            if ((null != this.posevent && !this.posevent.Equals(instance.posevent)) || (null == this.posevent && null != instance.posevent)) return false;
            if ((null != this.errors && (null == instance.errors || !this.errors.SequenceEqual(instance.errors))) || (null == this.errors && null != instance.errors)) return false;
            if (this.printVatReceipt != instance.printVatReceipt) return false;

            return true;
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            StringBuilder sb = new StringBuilder();
            if (posevent != null) sb.Append(posevent.ToString());
            if (signature != null) sb.Append(signature.ToString());
            if (errors != null) foreach (Error err in errors) sb.Append(err.ToString());
            sb.Append(printVatReceipt);
            return sb.ToString().GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return json;
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }
    }

    /// <summary>
    /// PaymentLines
    /// </summary>
    [System.Runtime.InteropServices.Guid("2DD010EE-A444-40BF-ABFC-82C8351FF151")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.PaymentLines")]
    public sealed class PaymentLines : List<PaymentLine>, IPaymentLines
    {
        /// <summary>
        /// Constructor (!)
        /// </summary>
        internal PaymentLines() : base() { }

        /// <summary>
        /// Constructor (!)
        /// </summary>
        internal PaymentLines(PaymentLines lines)
            : base()
        {
            if (null != lines)
            {
                foreach (PaymentLine item in lines)
                    this.Add(new PaymentLine(item));
            }
        }

        /// <summary>
        /// Internal method to convert payment lines to DTO
        /// </summary>
        /// <returns></returns>
        internal PaymentLineListDTO GetPaymentLineListDTO()
        {
            PaymentLineListDTO dto = new PaymentLineListDTO();
            foreach (PaymentLine line in this) dto.Add(line.GetPaymentLineDTO());
            return dto;
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            PaymentLines instance = obj as PaymentLines;
            if (instance == null) return false;
            return DTOHelper.Equals(this.GetPaymentLineListDTO(), instance.GetPaymentLineListDTO());
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return JSON.Encoder.Encode(this.GetPaymentLineListDTO()).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return JSON.Encoder.Encode(this.GetPaymentLineListDTO());
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }

        #region IPaymentLines

        PaymentLine IPaymentLines.Item(int Index)
        {
            if (0 > Index || Index >= this.Count) throw new ArgumentOutOfRangeException("Index");
            return this[Index];
        }

        void IPaymentLines.Remove(int Index)
        {
            if (0 > Index || Index >= this.Count) throw new ArgumentOutOfRangeException("Index");
            this.RemoveAt(Index);
        }

        void IPaymentLines.Add(PaymentLine Item)
        {
            if (Item == null) throw new ArgumentNullException("Item");
            this.Add(Item);
        }

        int IPaymentLines.Count
        {
            get { return this.Count; }
        }

        System.Collections.IEnumerator IPaymentLines.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    #endregion
}
