// The game-server stand-in's start: `dotnet run --project stubs/GameServer -- [port]` listens on
// 127.0.0.1 (port 8090 by default) until stopped, and ends the league week each Monday at 00:00 by
// its own clock.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            Server server = Server.Start(port);
            Console.WriteLine("Game server on 127.0.0.1:" + port);
            while (true)
            {
                Thread.Sleep(1000);
                server.Tick(DateTime.Now);
            }
        }
    }
}
