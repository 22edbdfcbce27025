// Test helpers: a scene built and driven by the player's own code, and a peer player in its own process.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	public readonly Player Player;
	public readonly StringWriter Output = new StringWriter();

	public Game(params string[] args)
	{
		// A unique path with no file behind it, so each player starts with empty preferences.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		string[] all = new string[args.Length + 2];
		args.CopyTo(all, 0);
		all[args.Length] = "--prefs";
		all[args.Length + 1] = prefs;
		Player = new Player(all) { Paced = false, Out = Output };
		UnityEngine.Debug.Sink = s => Output.WriteLine(s);
		// One frame at once, so Screen shows the first scene as soon as the constructor returns.
		Player.Frame();
	}

	public Game Paced() { Player.Paced = true; return this; }
	public void Do(params string[] commands) { foreach (string c in commands) Player.Execute(c); }
	public void Wait(float seconds) { Player.Frames(seconds); }

	// What `screen` prints now.
	public string Screen()
	{
		StringWriter w = new StringWriter();
		// The writer is swapped so the screen dump does not land in Output.
		TextWriter old = Player.Out;
		Player.Out = w;
		Player.PrintScreen();
		Player.Out = old;
		return w.ToString();
	}

	// Runs frames until the screen shows the text, or fails after the time given.
	public void WaitFor(string text, float seconds)
	{
		for (float t = 0; t < seconds; t += Player.FrameSeconds)
		{
			if (Screen().Contains(text)) return;
			Player.Frame();
		}
		// Reached only on timeout; fails with the last screen in the message.
		Assert.Contains(text, Screen());
	}

	public static int FreePort()
	{
		// Port 0 lets the OS choose a free port; the listener is stopped so the player can bind
		// it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}

// Another player process, driven through its standard input.
public class Peer : IDisposable
{
	readonly Process process;
	public readonly StringWriter Output = new StringWriter();

	public Peer(params string[] args) : this(new[] { "mono" }, args) { }

	// A peer started through a command before mono, e.g. { "scripts/wifi-pair.sh", "run", "hr1", "mono" }.
	public Peer(string[] start, string[] args)
	{
		// Player.exe is expected beside the test assembly.
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
		string prefs = Path.GetTempFileName();
		process = new Process
		{
			StartInfo = new ProcessStartInfo(start[0], string.Join(" ", start, 1, start.Length - 1) + " \"" + exe + "\" " + string.Join(" ", args) + " --seconds 60 --prefs \"" + prefs + "\"")
			{
				UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
				WorkingDirectory = Path.GetTempPath()
			}
		};
		// Raised on another thread, hence the lock; null Data marks the end of the stream.
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Output) Output.WriteLine(e.Data); };
		process.Start();
		process.BeginOutputReadLine();
	}

	public void Do(string command) { process.StandardInput.WriteLine(command); process.StandardInput.Flush(); }

	public string Text { get { lock (Output) return Output.ToString(); } }

	// Asks for the screen until it shows the text, while the game beside it runs its frames.
	public void WaitFor(string text, Game beside, float seconds)
	{
		for (float t = 0; t < seconds && !Text.Contains(text); t += 0.2f)
		{
			// The peer prints its screen to standard output, while the game here runs 0.2 s of
			// frames so both sides move on.
			Do("screen");
			beside.Wait(0.2f);
		}
		Assert.Contains(text, Text);
	}

	public void Dispose()
	{
		// Asks the peer to quit, and kills it if it has not exited within 3 s; HasExited throws
		// InvalidOperationException when no process is attached.
		try { if (!process.HasExited) { Do("quit"); if (!process.WaitForExit(3000)) process.Kill(); } }
		catch (InvalidOperationException) { }
	}
}
