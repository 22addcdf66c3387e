// Stand-in for the FDM server, for running and testing FDM.Client here.
// Starts the FdmServer with the settings given on the command line and runs it until Ctrl+C.
using System;
using System.Threading;

namespace FDM.Stubs
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            FdmServerSettings settings = new FdmServerSettings();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--address": settings.Address = args[i + 1]; break;
                    case "--port": settings.Port = int.Parse(args[i + 1]); break;
                    case "--server-name": settings.ServerName = args[i + 1]; break;
                    case "--user": settings.Username = args[i + 1]; break;
                    case "--password": settings.Password = args[i + 1]; break;
                    case "--fdm-serial": settings.FDMSerialNumber = args[i + 1]; break;
                    case "--vsc-id": settings.VSCIdentificationNumber = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("Unknown setting " + args[i] + ". Settings: --address --port --server-name --user --password --fdm-serial --vsc-id");
                        return 2;
                }
            }

            FdmServer server = new FdmServer(settings);
            server.Start();
            Console.WriteLine("FDM server stand-in listening on http://{0}:{1}/ (server name {2}, user {3}); Ctrl+C stops it.",
                settings.Address, server.Port, settings.ServerName, settings.Username);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
