using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FDM.Client;
using FDM.Client.COMInterface;
using FDM.Stubs;
using Xunit;

namespace FDM.Client.Tests
{
    /// <summary>
    /// xUnit runs every test in this collection one at a time and hands each one the same
    /// FdmServerFixture. Running them one at a time matters because SignsOverTheWebTransport flips
    /// the static KeyFile.WebBrowserMode.
    /// </summary>
    [Collection("FDM server")]
    public class FDMClientTests
    {
        private readonly FdmServerFixture fixture;
        private readonly FDMClient client;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh client made from
        /// the fixture's shared key.
        /// </summary>
        public FDMClientTests(FdmServerFixture Fixture)
        {
            this.fixture = Fixture;
            this.client = FDMClient.CreateClient(Fixture.Key);
        }

        [Fact]
        public void CreatesClientsInTheLanguageAskedFor()
        {
            Assert.Equal(Languages.Deutsch, FDMClient.CreateClient(this.fixture.Key, Languages.Deutsch).Language);
            Assert.Equal(Languages.Nederlands, new COMFactory().CreateFDMClient2(this.fixture.Key, "nl").Language);
        }

        [Fact]
        public void SignsASaleOnceAndWarnsOfADuplicate()
        {
            PosEvent sale = FdmServerFixture.NewSale();

            PosEventSignResult first = this.client.HashAndSign(sale);
            Assert.False(first.HasErrors);
            Assert.Equal(VATReceiptPrintingModes.Mandatory, first.VATReceiptPrintingMode);
            Assert.Equal(EventTypes.NS, first.Signature.EventType);
            Assert.NotEmpty(first.Signature.Signature);
            Assert.Equal(2, first.VATSplit.Length);
            Assert.Equal(VatRates.VatRateA, first.VATSplit[0].VatRateId);
            Assert.Equal(4.50M, first.VATSplit[0].TaxableAmount);
            Assert.Equal(0.78M, first.VATSplit[0].VATAmount);
            Assert.Equal(VatRates.VatRateC, first.VATSplit[1].VatRateId);
            Assert.Equal(0.17M, first.VATSplit[1].VATAmount);
            Assert.Equal(0.95M, first.GetTotalVATAmount());
            Assert.Equal(7.50M, first.GetTotalTaxableAmount());

            PosEventSignResult again = this.client.HashAndSign(sale);
            Assert.Equal(VATReceiptPrintingModes.WarningPossibleDuplicate, again.VATReceiptPrintingMode);
            Assert.Equal(first.Signature.TicketNumber, again.Signature.TicketNumber);
        }

        [Fact]
        public void TrainingSaleMayNotBePrintedAndShowsNoSignature()
        {
            PosEvent training = FdmServerFixture.NewSale();
            training.IsTrainingMode = true;

            PosEventSignResult result = this.client.HashAndSign(training);

            Assert.Equal(EventTypes.TS, result.Signature.EventType);
            Assert.Equal(VATReceiptPrintingModes.Forbidden, result.VATReceiptPrintingMode);
            Assert.Equal(string.Empty, result.Signature.Signature);
        }

        [Fact]
        public void ClocksAnOperatorOn()
        {
            ClockOnOffEvent clocking = new ClockOnOffEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", FdmServerFixture.OperatorId, "Chef",
                FdmServerFixture.NextTransactionNumber(), DateTime.Now, ClockingTypes.ClockOn);

            PosEventSignResult result = this.client.HashAndSign(clocking);

            Assert.True(result.IsClocking);
            Assert.Equal(ClockingTypes.ClockOn, result.ClockingType);
            Assert.True(0 < result.Signature.TicketNumber);
            Assert.Equal("WORK IN", result.Event.Products[0].ProductName);
            Assert.DoesNotContain("\n", clocking.ToString(false));
        }

        [Fact]
        public void OpensADrawer()
        {
            OpenDrawerResult result = this.client.OpenDrawer(new OpenDrawerEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", DateTime.Now, FdmServerFixture.OperatorId, "Chef"));

            Assert.False(result.HasErrors);
        }

        [Fact]
        public void RegistersACashIn()
        {
            DrawerInOutEvent cashIn = new DrawerInOutEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", DateTime.Now, FdmServerFixture.OperatorId, "Chef");
            cashIn.PaymentId = "CASH";
            cashIn.PaymentName = "Cash";
            cashIn.Amount = 50M;

            DrawerInOutResult result = this.client.DrawerInOut(cashIn);

            Assert.False(result.HasErrors);
        }

        [Fact]
        public void NOPReportsTheFDMAndTheServerVersion()
        {
            NoOperationResult result = this.client.NOP(new NoOperationEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", DateTime.Now));

            Assert.False(result.HasErrors);
            Assert.Equal("BFDM0123456", result.FDMSerialNumber);
            Assert.Equal("VSC0654321", result.VSCIdentificationNumber);
            Assert.Equal(FdmServer.Version, result.ServerVersion);
            string formatted = result.ToString(true);
            Assert.Contains("\n", formatted);
            // Stripping line breaks, tabs and spaces from the indented form must give exactly the
            // compact form.
            Assert.Equal(result.ToString(), formatted.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", ""));

            // End waits for the request, and a callback that throws neither sends it again nor is called twice.
            int calls = 0;
            IAsyncResult ar = this.client.BeginNOP(new NoOperationEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", DateTime.Now),
                delegate { if (1 == Interlocked.Increment(ref calls)) throw new InvalidOperationException(); }, null);
            Assert.Equal("BFDM0123456", this.client.EndNOP(ar).FDMSerialNumber);
            Thread.Sleep(500);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void ReportsTheDaysSalesAsXThenAsZAfterEndOfDay()
        {
            // A server of its own keeps sales signed by other tests out of this report, which sums
            // every sale signed that day.
            FdmServer server = FdmServerFixture.StartServer(0);
            try
            {
                FDMClient own = FDMClient.CreateClient(KeyFile.DownloadFromServer("127.0.0.1", server.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase));
                own.HashAndSign(FdmServerFixture.NewSale());
                string day = DateTime.Now.ToString("yyyyMMdd");

                // The report has one CRLF-ended line per rate, in letter order, written as
                // mode;yyyyMMdd;rate;taxable;VAT with two decimals. The mode is X while the day
                // has had no end of day.
                Assert.Equal("X;" + day + ";A;4.50;0.78\r\nX;" + day + ";C;3.00;0.17\r\n", own.GetXZReports(DateTime.Now));
                for (int i = 0; i < 5; i++)
                {
                    own.GetXZReports(DateTime.Now);
                }
                // The client closes its connections once read: at most the last one or two to the server are still in CLOSE_WAIT (state 08).
                Assert.True(File.ReadAllLines("/proc/net/tcp").Count(line => line.Contains(":" + server.Port.ToString("X4") + " 08 ")) < 3);

                own.BroadcastEOD();
                string report = own.GetXZReports(DateTime.Now);
                // Re-reads the report every 50 ms, for up to 10 s, until it no longer starts with
                // X, in case the end of day is handled after BroadcastEOD returns.
                for (Stopwatch waited = Stopwatch.StartNew(); report.StartsWith("X") && waited.ElapsedMilliseconds < 10000; report = own.GetXZReports(DateTime.Now))
                {
                    Thread.Sleep(50);
                }
                Assert.Equal("Z;" + day + ";A;4.50;0.78\r\nZ;" + day + ";C;3.00;0.17\r\n", report);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void SignsOverTheWebTransport()
        {
            // WebBrowserMode is static, so it is switched back in finally for the later tests that
            // run in the same process.
            KeyFile.WebBrowserMode = true;
            try
            {
                KeyFile key = KeyFile.DownloadFromServer("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase);
                FDMClient web = FDMClient.CreateClient(key);

                PosEventSignResult result = web.HashAndSign(FdmServerFixture.NewSale());

                Assert.True(web.WebBrowserMode);
                Assert.Equal(VATReceiptPrintingModes.Mandatory, result.VATReceiptPrintingMode);
                Assert.Equal(0.95M, result.GetTotalVATAmount());
            }
            finally
            {
                KeyFile.WebBrowserMode = false;
            }
        }

        [Fact]
        public void SignsThroughTheCOMFace()
        {
            ICOMFactory factory = new COMFactory();
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, factory.DownloadKeyFromServer1("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase).ToString());
                IFDMClient com = factory.CreateFDMClient(factory.LoadKeyFromFile(path, FdmServerFixture.PassPhrase), Languages.English);
                RecordingCallback callback = new RecordingCallback();

                COMAsyncResult ar = com.BeginHashAndSign1(FdmServerFixture.NewSale(), callback, "state");
                // The callback is awaited separately below, for up to 10 s.
                Assert.True(ar.Wait());
                PosEventSignResult result = com.EndHashAndSign(ar);

                Assert.Equal(VATReceiptPrintingModes.Mandatory, result.VATReceiptPrintingMode);
                Assert.True(callback.Called.WaitOne(10000));
                Assert.Same(ar, callback.Result);
                Assert.Equal("state", ar.AsyncState);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ServerRefusalsCarryItsErrorsAndAStoppedServerThrows()
        {
            // The key comes from one server, which is then stopped and replaced on the same port
            // by a new one. That new server has issued no keys, so every FDM-signed request fails
            // its hash check with 401 and code 1001.
            FdmServer issuer = FdmServerFixture.StartServer(0);
            KeyFile key = KeyFile.DownloadFromServer("127.0.0.1", issuer.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase);
            issuer.Stop();
            FdmServer other = FdmServerFixture.StartServer(issuer.Port);
            FDMClient refused = FDMClient.CreateClient(key);
            try
            {
                PosEventSignResult result = refused.HashAndSign(FdmServerFixture.NewSale());
                Assert.True(result.HasErrors);
                Assert.False(result.HasSignature);
                Assert.Equal(VATReceiptPrintingModes.Forbidden, result.VATReceiptPrintingMode);
                Assert.Equal(1001, result.Errors[0].ErrorCode);
                Assert.Equal("The request is not signed with a key of this server.", result.Errors[0].ErrorMessage);

                Assert.Equal("9999;1001;The request is not signed with a key of this server.\r\n", refused.GetXZReports(DateTime.Now));
                OpenDrawerEvent drawer = new OpenDrawerEvent(FdmServerFixture.POSSerialNumber, "POS-1", "Register", DateTime.Now, FdmServerFixture.OperatorId, "Chef");
                Assert.Equal(refused.OpenDrawer(drawer), refused.OpenDrawer(drawer));
                KeyFile renewed;
                // Renewal is signed with the old key, so the new server refuses it too.
                Assert.False(KeyFile.TryDownloadFromServer(key, FdmServerFixture.PassPhrase, out renewed));
            }
            finally
            {
                other.Stop();
            }

            // With nothing listening on the port any more, the client throws instead of returning
            // errors.
            Assert.Throws<HashAndSignException>(() => refused.HashAndSign(FdmServerFixture.NewSale()));
            Assert.Throws<GetXZReportsException>(() => refused.GetXZReports(DateTime.Now));
        }

        /// <summary>
        /// Records the COMAsyncResult it is called with and signals Called, so the test can wait
        /// for the callback and check that it got the same result object.
        /// </summary>
        private sealed class RecordingCallback : ICOMAsyncCallback
        {
            internal readonly ManualResetEvent Called = new ManualResetEvent(false);
            internal COMAsyncResult Result;

            public void Callback(COMAsyncResult ar)
            {
                this.Result = ar;
                this.Called.Set();
            }
        }
    }
}
