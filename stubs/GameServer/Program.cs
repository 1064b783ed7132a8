// Stand-in for the game's servers: starts the TCP game server and the web pages on 127.0.0.1.
// Usage: dotnet run --project stubs/GameServer -- <tcp port> <http port> [patch folder]
using System;
using System.Threading;

namespace FOM.GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			int tcpPort = args.Length > 0 ? int.Parse(args[0]) : 9000;
			int httpPort = args.Length > 1 ? int.Parse(args[1]) : 9080;
			using (var server = new GameServerStandIn(tcpPort, httpPort))
			{
				if (args.Length > 2)
					server.PatchFolder = args[2];
				Console.WriteLine("game server stand-in: tcp 127.0.0.1:{0}, http http://127.0.0.1:{1}/", server.TcpPort, server.HttpPort);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
