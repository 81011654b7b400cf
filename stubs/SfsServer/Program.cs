// Stand-in for SmartFoxServer 2X with the game's zone extension, written for this project:
//   dotnet run --project stubs/SfsServer -- [--port 9933] [--accounts FILE]
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace SfsServer
{
	internal static class Program
	{
		static int Main(string[] args)
		{
			int port = 9933;
			string accounts = Path.Combine(AppContext.BaseDirectory, "accounts.txt");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
				else if (args[i] == "--accounts" && i + 1 < args.Length) accounts = args[++i];
				else
				{
					Console.Error.WriteLine("usage: SfsServer [--port 9933] [--accounts FILE]");
					return 2;
				}
			}
			Server server = new Server(port, accounts);
			server.Start();
			ManualResetEvent stop = new ManualResetEvent(false);
			// Ctrl+C or a termination signal stops the server cleanly.
			using PosixSignalRegistration sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
			using PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
