using System;
using System.IO;
using FDM.Client;

namespace Example
{
    /// <summary>
    /// A caller of FDM.Client: gets a key (downloads it once, then loads the saved one), checks the FDM with a NOP
    /// and signs a sample sale.
    /// Arguments: server address, port, user name, password, pass phrase, key file path.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (6 != args.Length)
            {
                Console.Error.WriteLine("Usage: Example.exe ServerAddress Port Username Password PassPhrase KeyFilePath");
                return 2;
            }

            KeyFile key;
            if (!File.Exists(args[5]))
            {
                key = KeyFile.DownloadFromServer(args[0], int.Parse(args[1]), args[2], args[3], args[4]);
                if (null == key)
                {
                    Console.Error.WriteLine("The server gave no key.");
                    return 1;
                }
                File.WriteAllText(args[5], key.ToString());
                Console.WriteLine("Downloaded a key from {0} and saved it to {1}.", key.GetURL(), args[5]);
            }
            else
            {
                key = KeyFile.LoadFromFile(args[5], args[4]);
                Console.WriteLine("Loaded the key for {0} from {1}.", key.GetURL(), args[5]);
            }

            FDMClient client = FDMClient.CreateClient(key, Languages.English);

            NoOperationResult nop = client.NOP(new NoOperationEvent("A0000000000001", "POS-1", "Register", DateTime.Now));
            Console.WriteLine("FDM {0}, VSC {1}, server version {2}", nop.FDMSerialNumber, nop.VSCIdentificationNumber, nop.ServerVersion);

            // A real POS counts its own transactions; here the millisecond of the day stands in for that counter.
            PosEvent sale = new PosEvent("A0000000000001", "POS-1", "Register", "81.12.31-123.53", "Chef", 1 + (int)DateTime.Now.TimeOfDay.TotalMilliseconds, DateTime.Now);
            sale.IsFinalized = true;
            sale.Products.Add(new ProductLine("Coffee", "Coffee", 2, 5.00M, VatRates.VatRateA));
            sale.Products.Add(new ProductLine("Cake", "Cake", 1, 3.00M, VatRates.VatRateC));
            sale.Payments.Add(new PaymentLine("CASH", "Cash", PaymentTypes.Cash, 1, 8.00M));

            PosEventSignResult result = client.HashAndSign(sale);
            if (result.HasErrors)
            {
                foreach (Error error in result.Errors)
                {
                    Console.WriteLine("Error {0}: {1}", error.ErrorCode, error.ErrorMessage);
                }
                return 1;
            }

            Console.WriteLine("Ticket {0} ({1}), signature {2}, print: {3}", result.Signature.TicketNumber, result.Signature.PrintEventType, result.Signature.Signature, result.VATReceiptPrintingMode);
            foreach (VATSplit split in result.VATSplit)
            {
                Console.WriteLine("  VAT {0} {1}%: taxable {2}, VAT {3}", split.PrintVatRateId, split.VATRate, split.TaxableAmount, split.VATAmount);
            }
            return 0;
        }
    }
}
