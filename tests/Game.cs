using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The server stand-in on loopback, started once for all the tests.</summary>
public sealed class ServerFixture : IDisposable
{
	public readonly SfsServer.Server Server;

	public ServerFixture()
	{
		Server = new SfsServer.Server(9933, Path.Combine(AppContext.BaseDirectory, "accounts.txt"));
		Server.Start();
	}

	public void Dispose() => Server.Stop();
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }

/// <summary>One player: the host program in its own process, fed commands as a player would.</summary>
public sealed class Game : IDisposable
{
	readonly Process process;
	readonly List<string> lines = new List<string>();
	int sent;

	public Game(bool android = false, string server = "127.0.0.1")
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		info.ArgumentList.Add("--server");
		info.ArgumentList.Add(server);
		if (android) info.ArgumentList.Add("--android");
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); } };
		process.BeginOutputReadLine();
	}

	/// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
	public string Do(params string[] commands)
	{
		int from;
		lock (lines) from = lines.Count;
		foreach (string c in commands.Append("list ~"))
			process.StandardInput.WriteLine(c);
		process.StandardInput.Flush();
		sent += commands.Length + 1;
		string done = "> [" + sent + "] ";
		DateTime limit = DateTime.Now.AddSeconds(60);
		lock (lines)
		{
			while (!lines.Skip(from).Any(l => l.StartsWith(done)))
			{
				if (process.HasExited || DateTime.Now > limit)
					throw new TimeoutException("the game stopped answering:\n" + string.Join("\n", lines.Skip(from)));
				Monitor.Wait(lines, 200);
			}
			return string.Join("\n", lines.Skip(from));
		}
	}

	/// <summary>Sends a command that ends the game, waiting for no answer.</summary>
	public void Send(string command)
	{
		process.StandardInput.WriteLine(command);
		process.StandardInput.Flush();
	}

	/// <summary>Everything the game printed so far.</summary>
	public string Output
	{
		get { lock (lines) return string.Join("\n", lines); }
	}

	public bool HasExited => process.WaitForExit(3000);

	public void Dispose()
	{
		if (!process.HasExited) process.Kill(true);
		process.Dispose();
	}
}
