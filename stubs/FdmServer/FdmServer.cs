// Stand-in for the FDM server, for running and testing FDM.Client here.
// It answers the requests that FDM.Client sends (key files, signing, clockings, drawers, NOP, X/Z reports
// and end of day) as worked out from the library's own code; it is not the real FDM server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FDM.Stubs
{
    public sealed class FdmServerSettings
    {
        public string Address = "127.0.0.1";
        public int Port = 8733; // 0: a free port
        public string ServerName = "FDMSERVER";
        public string Username = "fdm";
        public string Password = "fdm";
        public string FDMSerialNumber = "BFDM0000001";
        public string VSCIdentificationNumber = "VSC0000001";
    }

    public sealed class FdmServer
    {
        public const string Version = "1.0.0";

        private const int ErrorNotAuthorized = 1001;
        private const int ErrorNotFound = 1002;
        private const int ErrorBadRequest = 1003;

        private readonly FdmServerSettings settings;
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly Dictionary<string, JObject> keys = new Dictionary<string, JObject>(); // salt -> issued ClientKeyDTO
        private readonly Dictionary<string, string> signed = new Dictionary<string, string>(); // event -> its first reply
        private readonly Dictionary<string, int> eventCounters = new Dictionary<string, int>(); // event label -> counter
        private readonly List<KeyValuePair<DateTime, JArray>> sales = new List<KeyValuePair<DateTime, JArray>>(); // signing day, VAT split
        private readonly HashSet<DateTime> closedDays = new HashSet<DateTime>();
        private readonly List<JObject> drawerEvents = new List<JObject>();
        private int totalCounter;
        private int port;
        private Thread acceptThread;

        public FdmServer(FdmServerSettings Settings)
        {
            this.settings = Settings;
        }

        public int Port { get { return this.port; } }

        public void Start()
        {
            this.port = this.settings.Port;
            if (0 == this.port)
            {
                TcpListener probe = new TcpListener(IPAddress.Parse(this.settings.Address), 0);
                probe.Start();
                this.port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.listener.Prefixes.Add("http://" + this.settings.Address + ":" + this.port + "/");
            this.listener.Start();
            this.acceptThread = new Thread(this.Accept);
            this.acceptThread.IsBackground = true;
            this.acceptThread.Start();
        }

        public void Stop()
        {
            this.listener.Close();
        }

        private void Accept()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(this.Serve, context);
            }
        }

        private void Serve(object State)
        {
            HttpListenerContext context = (HttpListenerContext)State;
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string reply;
            int status;
            try
            {
                status = this.Dispatch(request.HttpMethod, request.RawUrl.Split('?')[0], request.Headers["Date"], request.Headers["Authorization"], body, out reply);
            }
            catch (Exception ex)
            {
                status = this.Error(400, ErrorBadRequest, "The request could not be handled: " + ex.Message, out reply);
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.Headers["Server"] = "FDM/" + Version + " (FDM.Client stand-in)";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private int Dispatch(string Method, string Path, string Date, string Authorization, string Body, out string Reply)
        {
            string[] parts = Path.Trim('/').Split('/');
            if (2 > parts.Length || "client" != parts[0])
            {
                return this.Error(404, ErrorNotFound, "Unknown request " + Method + " " + Path + ".", out Reply);
            }

            string request = Method + " " + parts[1];
            if ("GET KeyFile" == request)
            {
                return this.KeyFile(3 == parts.Length ? Uri.UnescapeDataString(parts[2].Replace('+', ' ')) : null, Date, Authorization, out Reply);
            }

            switch (request)
            {
                case "POST HashAndSign":
                case "POST ClockOnOff":
                case "POST OpenDrawer":
                case "POST DrawerInOut":
                case "POST NOP":
                case "GET XZReports":
                case "GET EOD":
                    break;
                default:
                    return this.Error(404, ErrorNotFound, "Unknown request " + Method + " " + Path + ".", out Reply);
            }

            if (null == this.Authorize(Method, Date, Authorization, Body))
            {
                return this.Error(401, ErrorNotAuthorized, "The request is not signed with a key of this server.", out Reply);
            }

            lock (this.sync)
            {
                switch (request)
                {
                    case "POST HashAndSign": return this.HashAndSign(Parse(Body), out Reply);
                    case "POST ClockOnOff": return this.ClockOnOff(Parse(Body), out Reply);
                    case "POST NOP": return this.NoOperation(Parse(Body), out Reply);
                    case "GET XZReports": return this.XZReports(3 == parts.Length ? parts[2] : string.Empty, out Reply);
                    case "GET EOD":
                        this.closedDays.Add(DateTime.Now.Date);
                        return Success(out Reply);
                    default: // OpenDrawer, DrawerInOut
                        this.drawerEvents.Add(Parse(Body));
                        return Success(out Reply);
                }
            }
        }

        private int KeyFile(string PassPhrase, string Date, string Authorization, out string Reply)
        {
            JObject key;
            string passphrase = PassPhrase;
            if (null != Authorization && Authorization.StartsWith("BASIC ", StringComparison.OrdinalIgnoreCase))
            {
                string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(Authorization.Substring(6).Trim())).Split(new char[] { ':' }, 2);
                if (2 != credentials.Length || this.settings.Username != credentials[0] || this.settings.Password != credentials[1])
                {
                    return this.Error(401, ErrorNotAuthorized, "Wrong user name or password.", out Reply);
                }
                if (string.IsNullOrEmpty(passphrase))
                {
                    return this.Error(400, ErrorBadRequest, "A pass phrase is needed to encrypt the key.", out Reply);
                }
                key = new JObject();
                key["KeyFileGUID"] = Guid.NewGuid().ToString();
                key["CreationUTC"] = DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture);
                key["FDMAuthorizationSalt"] = Hex(NewRandomBytes(16));
                JObject address = new JObject();
                address["Address"] = this.settings.Address;
                address["AddressType"] = "IPv4";
                address["Port"] = this.port;
                JObject server = new JObject();
                server["ServerName"] = this.settings.ServerName;
                server["Addresses"] = new JArray(address);
                key["Servers"] = new JArray(server);
                lock (this.sync)
                {
                    this.keys[(string)key["FDMAuthorizationSalt"]] = key;
                }
            }
            else
            {
                // Renewal: the old key signs the request, and its salt encrypts the key sent back.
                passphrase = this.Authorize("GET", Date, Authorization, string.Empty);
                if (null == passphrase)
                {
                    return this.Error(401, ErrorNotAuthorized, "The request is not signed with a key of this server.", out Reply);
                }
                lock (this.sync)
                {
                    key = this.keys[passphrase];
                }
            }

            Reply = Succeeded(true, Encrypt(key.ToString(Formatting.None), passphrase));
            return 200;
        }

        // Returns the salt of the issued key that verifies the FDM authorization hash, or null.
        private string Authorize(string Method, string Date, string Authorization, string Body)
        {
            if (null == Authorization || !Authorization.StartsWith("FDM ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string hash = Authorization.Substring(4).Trim();
            lock (this.sync)
            {
                foreach (string salt in this.keys.Keys)
                {
                    if (hash == Convert.ToBase64String(Sha1(Method + Date + salt + Body)))
                    {
                        return salt;
                    }
                }
            }
            return null;
        }

        private int HashAndSign(JObject Event, out string Reply)
        {
            string label = ((bool)Event["IsTrainingMode"] ? "T" : (bool)Event["IsFinalized"] ? "N" : "P") + ((bool)Event["IsRefund"] ? "R" : "S");
            string id = "HashAndSign|" + Event["POSSerialNumber"] + "|" + Event["TerminalId"] + "|" + Event["TransactionNumber"] + "|" + label;
            if (this.signed.TryGetValue(id, out Reply))
            {
                return 200;
            }

            JObject data = this.Sign(Event, label, (JArray)Event["ProductLines"]);
            if (label.StartsWith("N"))
            {
                this.sales.Add(new KeyValuePair<DateTime, JArray>(DateTime.Now.Date, (JArray)data["VatSplit"]));
            }
            return this.Signed(id, data, out Reply);
        }

        private int ClockOnOff(JObject Event, out string Reply)
        {
            string description;
            switch ((string)Event["ClockingType"])
            {
                case "CLOCKON": description = "WORK IN"; break;
                case "CLOCKOFF": description = "WORK OUT"; break;
                default: return this.Error(400, ErrorBadRequest, "Unknown clocking type.", out Reply);
            }
            string id = "ClockOnOff|" + Event["POSSerialNumber"] + "|" + Event["TerminalId"] + "|" + Event["TransactionNumber"] + "|NS";
            if (this.signed.TryGetValue(id, out Reply))
            {
                return 200;
            }

            JObject line = new JObject();
            line["ProductId"] = description;
            line["ProductName"] = description;
            line["Quantity"] = 1;
            line["SellingPrice"] = 0M;
            line["VatRateId"] = "D";
            line["DiscountLines"] = new JArray();
            JObject data = this.Sign(Event, "NS", new JArray(line));
            data["PluDescription"] = description;
            data["PluVatRateId"] = "D";
            return this.Signed(id, data, out Reply);
        }

        private int Signed(string Id, JObject Data, out string Reply)
        {
            Reply = Succeeded(false, Data);
            this.signed[Id] = Reply;
            return 201;
        }

        // The FDM's part of signing: VAT split, PLU hash, counters and signature of the event.
        private JObject Sign(JObject Event, string Label, JArray ProductLines)
        {
            JArray vatsplit = new JArray();
            foreach (string rateid in new string[] { "A", "B", "C", "D" })
            {
                List<JToken> lines = ProductLines.Where(l => rateid == (string)l["VatRateId"]).ToList();
                if (0 == lines.Count)
                {
                    continue;
                }
                decimal rate = (decimal)Event["VatRate" + rateid];
                decimal taxable = lines.Sum(l => (decimal)l["SellingPrice"] + ((JArray)l["DiscountLines"] ?? new JArray()).Sum(d => (decimal)d["DiscountAmount"]));
                JObject split = new JObject();
                split["VatRateId"] = rateid;
                split["VatRate"] = (float)rate;
                split["TaxableAmount"] = taxable;
                split["VatAmount"] = Math.Round(taxable * rate / (100M + rate), 2, MidpointRounding.AwayFromZero);
                split["Used"] = true;
                vatsplit.Add(split);
            }

            int counter;
            this.eventCounters.TryGetValue(Label, out counter);
            this.eventCounters[Label] = ++counter;
            ++this.totalCounter;

            JObject data = new JObject();
            data["POSSerialNumber"] = Event["POSSerialNumber"];
            data["TerminalId"] = Event["TerminalId"];
            data["OperatorId"] = Event["OperatorId"];
            data["TransactionNumber"] = Event["TransactionNumber"];
            data["TransactionDateTime"] = Event["TransactionDateTime"];
            data["FDMSerialNumber"] = this.settings.FDMSerialNumber;
            data["VatSplit"] = vatsplit;
            data["VSCIdentificationNumber"] = this.settings.VSCIdentificationNumber;
            data["SignedDateTime"] = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            data["PluHash"] = Hex(Sha1(ProductLines.ToString(Formatting.None)));
            data["EventLabel"] = Label;
            data["EventTicketCounter"] = counter;
            data["TotalTicketCounter"] = this.totalCounter;
            data["Signature"] = Hex(Sha1(data.ToString(Formatting.None)));
            return data;
        }

        private int NoOperation(JObject Event, out string Reply)
        {
            JObject data = new JObject();
            data["POSSerialNumber"] = Event["POSSerialNumber"];
            data["TerminalId"] = Event["TerminalId"];
            data["FDMSerialNumber"] = this.settings.FDMSerialNumber;
            data["FDMMemory90"] = false;
            data["VSCIdentificationNumber"] = this.settings.VSCIdentificationNumber;
            Reply = Succeeded(false, data);
            return 200;
        }

        // CSV of what was signed that day: a line per VAT rate, X while the day is open, Z after an end of day.
        private int XZReports(string Day, out string Reply)
        {
            DateTime day;
            if (!DateTime.TryParseExact(Day, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            {
                return this.Error(400, ErrorBadRequest, "The date must be given as yyyyMMdd.", out Reply);
            }

            StringBuilder csv = new StringBuilder();
            IEnumerable<JToken> splits = this.sales.Where(s => s.Key == day).SelectMany(s => s.Value);
            foreach (IGrouping<string, JToken> rate in splits.GroupBy(s => (string)s["VatRateId"]).OrderBy(g => g.Key))
            {
                csv.Append(this.closedDays.Contains(day) ? "Z" : "X").Append(';').Append(Day).Append(';').Append(rate.Key).Append(';');
                csv.Append(rate.Sum(s => (decimal)s["TaxableAmount"]).ToString("0.00", CultureInfo.InvariantCulture)).Append(';');
                csv.Append(rate.Sum(s => (decimal)s["VatAmount"]).ToString("0.00", CultureInfo.InvariantCulture)).Append("\r\n");
            }

            Reply = Succeeded(true, csv.ToString());
            return 200;
        }

        private static int Success(out string Reply)
        {
            Reply = Succeeded(true, null);
            return 200;
        }

        // A success reply, with an empty error list where the library's reply DTO has one, and the data if any.
        private static string Succeeded(bool WithErrors, JToken Data)
        {
            JObject reply = new JObject();
            reply["ResponseStatus"] = true;
            if (WithErrors)
            {
                reply["Errors"] = new JArray();
            }
            if (null != Data)
            {
                reply["Data"] = Data;
            }
            return reply.ToString(Formatting.None);
        }

        private int Error(int Status, int Code, string Message, out string Reply)
        {
            JObject error = new JObject();
            error["Message"] = Message;
            error["Code"] = Code;
            JObject reply = new JObject();
            reply["ResponseStatus"] = false;
            reply["Errors"] = new JArray(error);
            Reply = reply.ToString(Formatting.None);
            return Status;
        }

        private static JObject Parse(string JSON)
        {
            JsonTextReader reader = new JsonTextReader(new StringReader(JSON));
            reader.DateParseHandling = DateParseHandling.None;
            reader.FloatParseHandling = FloatParseHandling.Decimal;
            return JObject.Load(reader);
        }

        // The key format that FDM.Client reads: hex of the IV length (4 digits), the IV, then the 3DES-CBC
        // cipher text; the key is the MD5 hash of the UTF-8 pass phrase.
        private static string Encrypt(string Text, string PassPhrase)
        {
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            using (MD5 md5 = MD5.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(PassPhrase));
                des.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(Text);
                byte[] cipher = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return des.IV.Length.ToString("X4") + Hex(des.IV) + Hex(cipher);
            }
        }

        private static byte[] Sha1(string Text)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(Text));
            }
        }

        private static byte[] NewRandomBytes(int Count)
        {
            byte[] bytes = new byte[Count];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }

        private static string Hex(byte[] Bytes)
        {
            return BitConverter.ToString(Bytes).Replace("-", string.Empty);
        }
    }
}
