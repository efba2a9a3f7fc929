/*
 * Stand-in for the vendor's licence / version / config-backup service, which can't be had.
 * Start: mono VendorServer.exe [port]   (default 18081; listens on 127.0.0.1 only).
 * It refuses every licence request and keeps uploaded settings packages in memory.
 */
using System;
using System.Threading;

namespace VendorServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 18081;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: VendorServer.exe [port]");
                return 2;
            }
            var service = new VendorService(port);
            service.Start();
            Console.WriteLine("vendor stand-in listening on " + service.Prefix);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            service.Stop();
            return 0;
        }
    }
}
