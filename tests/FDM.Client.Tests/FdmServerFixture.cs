using System;
using System.Threading;
using FDM.Client;
using FDM.Stubs;
using Xunit;

namespace FDM.Client.Tests
{
    /// <summary>
    /// Runs the FDM server stand-in (stubs/FdmServer) on a free loopback port for the tests of one collection,
    /// with a key downloaded from it the way a caller does.
    /// </summary>
    public sealed class FdmServerFixture : IDisposable
    {
        internal const string Username = "cashier";
        internal const string Password = "s3cret";
        internal const string PassPhrase = "pass phrase é";
        internal const string POSSerialNumber = "A0000000000001";
        internal const string OperatorId = "81.12.31-123.53";

        /// <summary>
        /// Shared by every test. Interlocked.Increment keeps numbers distinct when tests run in
        /// parallel, and the first number is 1 because PosEvent refuses 0.
        /// </summary>
        private static int transactionNumber;

        public FdmServerFixture()
        {
            // Port 0 lets the system pick a free port; the tests read the real one from
            // Server.Port.
            this.Server = StartServer(0);
            this.Key = KeyFile.DownloadFromServer("127.0.0.1", this.Server.Port, Username, Password, PassPhrase);
        }

        public FdmServer Server { get; private set; }

        public KeyFile Key { get; private set; }

        public void Dispose()
        {
            this.Server.Stop();
        }

        internal static FdmServer StartServer(int Port)
        {
            FdmServerSettings settings = new FdmServerSettings();
            settings.Port = Port;
            settings.Username = Username;
            settings.Password = Password;
            settings.FDMSerialNumber = "BFDM0123456";
            settings.VSCIdentificationNumber = "VSC0654321";
            FdmServer server = new FdmServer(settings);
            server.Start();
            return server;
        }

        /// <summary>
        /// A finalized sale: 2 coffees for 5.00 at VAT rate A (21%) with a 0.50 discount, and a cake for 3.00
        /// at VAT rate C (6%), paid in cash.
        /// </summary>
        internal static PosEvent NewSale()
        {
            PosEvent sale = new PosEvent(POSSerialNumber, "POS-1", "Register", OperatorId, "Chef", NextTransactionNumber(), DateTime.Now);
            sale.IsFinalized = true;
            ProductLine coffee = new ProductLine("Drinks", "Drinks", "Coffee", "Coffee", 2, 5.00M, VatRates.VatRateA);
            coffee.Discounts.Add(new DiscountLine("D1", "Happy hour", DiscountTypes.ProductDiscount, 0, -0.50M));
            sale.Products.Add(coffee);
            sale.Products.Add(new ProductLine("Cake", "Cake", 1, 3.00M, VatRates.VatRateC));
            // 7.50 is the sale total: 5.00 for the coffees, minus the 0.50 discount, plus 3.00 for
            // the cake.
            sale.Payments.Add(new PaymentLine("CASH", "Cash", PaymentTypes.Cash, 1, 7.50M));
            return sale;
        }

        internal static int NextTransactionNumber()
        {
            return Interlocked.Increment(ref transactionNumber);
        }
    }

    /// <summary>
    /// Every class marked [Collection("FDM server")] shares one fixture and so one server, so the
    /// name must match exactly.
    /// </summary>
    [CollectionDefinition("FDM server")]
    public sealed class FdmServerCollection : ICollectionFixture<FdmServerFixture>
    {
    }
}
