// Stand-in gateway, started from the command line: dotnet run --project stubs/GatewayDevice [-- address]
using System;
using System.Net;
using System.Threading;

namespace GatewayDevice
{
    public static class Program
    {
        /// <summary>
        /// Listens on UDP 8967 at the address given (default 127.0.0.1) until Ctrl+C.
        /// </summary>
        public static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            using (Gateway gateway = new Gateway())
            {
                gateway.Start(address);
                Console.WriteLine("Press Ctrl+C to stop.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
