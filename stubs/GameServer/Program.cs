// Stand-in for the game's server: its command line. `dotnet run --project stubs/GameServer -- --port N` (default 5080)
// serves until Ctrl+C or the process is stopped.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			int at = Array.IndexOf(args, "--port");
			var server = new Server();
			server.Start(at >= 0 && at + 1 < args.Length ? int.Parse(args[at + 1]) : 5080);
			Console.WriteLine("Game server at " + server.Root);
			var stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.Wait();
			server.Stop();
		}
	}
}
