/*
 * Stand-in for the game.
 *   GameServer.exe [port] [data file]        the gateway on 127.0.0.1:port (default 18080, data game.json)
 *   GameServer.exe client <port> <passport>  plays the Flash client's part for one account
 */
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "client")
            {
                return Client.Run(args.Length > 1 ? int.Parse(args[1]) : 18080, args.Length > 2 ? args[2] : "");
            }
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.json");
            Gateway gateway = new Gateway(GameData.Load(file), Console.Out);
            gateway.Start(port);
            Console.WriteLine("game stand-in on http://127.0.0.1:{0}/ answering from {1}", port, file);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
