// Wi-Fi multiplayer through the scripts over the stand-in's network. On loopback the in-test player hosts
// and a peer process joins, both broadcasting to 127.255.255.255; both have the machine's address, so the
// host advertises 127.0.0.1 and no traffic leaves loopback. As root, two peers in the namespaces of
// scripts/wifi-pair.sh play a whole race (each player then has its own address, as the scripts need).
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class WifiTests
{
	static readonly string[] Boot = { "wait 3.2", "tap 240 160", "wait 2", "tap multiPlayer", "wait 3", "tap wifi", "wait 1" };
	const string Room = "gui button \"Waiting\"", Row = "tap 381 190";

	static Game Host()
	{
		Game g = new Game("--broadcast", "127.255.255.255").Paced();
		g.Do(Boot);
		g.Do("tap createRoom", "wait 0.5", "click 1. Track1", "tap selectTrack", "wait 0.5");
		GameInfo.wifiServerList.serverIP = "127.0.0.1";
		return g;
	}

	static Peer Client()
	{
		Peer p = new Peer("--broadcast", "127.255.255.255");
		foreach (string c in Boot) p.Do(c);
		return p;
	}

	[Fact]
	public void A_player_finds_the_room_in_the_lobby_joins_and_both_show_ready()
	{
		using (Peer peer = Client())
		{
			Game host = Host();
			try
			{
				peer.WaitFor(Room, host, 20);
				Assert.Contains("gui button \"1. Track1\"", peer.Text);
				peer.Do(Row);
				peer.Do("tap joinRoom");
				host.WaitFor("gui button \"PLAYER 2\"", 15);
				Assert.Equal(2, Count(host.Screen(), "gui button \"READY!\""));
				peer.WaitFor("gui button \"PLAYER 2\"", host, 10);
				Assert.Contains("text    RoomTrack \"Track1\"", peer.Text);
				host.WaitFor("texture ready ", 5);
			}
			finally { host.Player.Quit(); }
		}
	}

	[Fact]
	public void A_player_of_another_version_is_refused_with_the_popup()
	{
		int version = GameInfo.gameVersion;
		using (Peer peer = Client())
		{
			Game host = Host();
			try
			{
				GameInfo.gameVersion = version + 100;
				peer.WaitFor(Room, host, 20);
				peer.Do(Row);
				peer.Do("tap joinRoom");
				peer.WaitFor("texture DefferentVersion(Clone)", host, 15);
				int mark = peer.Text.Length;
				for (int i = 0; i < 50 && !peer.Text.Substring(mark).Contains("texture joinRoom"); i++) { peer.Do("screen"); host.Wait(0.2f); }
				Assert.Contains("texture createRoom", peer.Text.Substring(mark));
				host.Wait(1f);
				Assert.DoesNotContain("gui button \"PLAYER 2\"", host.Screen());
			}
			finally { GameInfo.gameVersion = version; host.Player.Quit(); }
		}
	}

	[Fact]
	public void A_full_room_in_the_lobby_leaves_the_ticked_room_ticked()
	{
		Game g = new Game();
		g.Do(Boot);
		try
		{
			using (UdpClient hosts = new UdpClient())
			{
				// two hosts' broadcasts as the lobby hears them: room 101 full, room 102 waiting
				Action<float> rooms = seconds =>
				{
					for (float t = 0; t < seconds; t += 0.2f)
						foreach (string room in new[] { "10.0.0.5|Ann|101|4|1|0", "10.0.0.6|Bob|102|1|2|0" })
						{
							byte[] b = System.Text.Encoding.ASCII.GetBytes(room);
							hosts.Send(b, b.Length, "127.0.0.1", 6767);
							Thread.Sleep(20);
							g.Wait(0.1f);
						}
				};
				rooms(3f);
				Assert.Contains("gui button \"Full\"", g.Screen());
				g.Do("tap 429 152");
				rooms(1f);
				Assert.Contains("gui button \"\" [lobbySkin1]", g.Screen());
			}
		}
		finally { g.Player.Quit(); }
	}

	[Fact]
	public void Two_players_in_their_namespaces_race_back_to_the_room_and_one_who_leaves_is_shown_gone()
	{
		Pair("down");
		if (!Pair("up")) return; // needs root and iproute2
		try
		{
			using (Peer host = InPair("hr1"), other = InPair("hr2"))
			{
				host.Do("tap createRoom"); host.Do("wait 0.5"); host.Do("click 1. Track1"); host.Do("tap selectTrack");
				Until(other, Room, 30);
				other.Do(Row);
				other.Do("tap joinRoom");
				Until(host, "gui button \"PLAYER 2\"", 15);
				host.Do("tap ready");
				Until(host, "Starting In ...", 10);
				Until(other, "Starting In ...", 10);
				Until(host, "texture Hop ", 30);
				Until(other, "texture Hop ", 30);
				host.Do("wait 6"); // past the countdown
				host.Do("hold Hop");
				Until(host, "texture Placing(Clone)", 60);
				Until(host, " 1 Player 00:", 10);
				string record = System.Text.RegularExpressions.Regex.Match(host.Text, " 1 Player 00:[0-9.]+").Value;
				Until(other, record, 10); // the winner's time as the host took it
				host.Do("release");
				other.Do("hold Hop");
				Until(host, "texture tryAgain", 90);
				Until(other, "texture tryAgain", 10);
				int mark = host.Text.Length;
				host.Do("tap tryAgain");
				other.Do("tap tryAgain");
				Until(host, "texture ready ", 10, mark);
				Assert.Contains("gui button \"PLAYER 2\"", host.Text.Substring(mark));
				mark = host.Text.Length;
				host.Do("tap ready");
				Until(host, "texture Hop ", 30, mark);
				other.Do("quit");
				Until(host, "PlayerLeft(Clone) \"Player has left\"", 15, mark);
			}
		}
		finally { Pair("down"); }
	}

	static string Script { get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../scripts/wifi-pair.sh")); } }

	static bool Pair(string how)
	{
		try
		{
			Process p = Process.Start(new ProcessStartInfo("bash", Script + " " + how) { UseShellExecute = false, RedirectStandardError = true });
			p.StandardError.ReadToEnd();
			p.WaitForExit();
			return p.ExitCode == 0;
		}
		catch (System.ComponentModel.Win32Exception) { return false; }
	}

	static Peer InPair(string ns)
	{
		Peer p = new Peer(new[] { "bash", Script, "run", ns, "mono" }, new[] { "--broadcast", "10.77.0.255" });
		foreach (string c in Boot) p.Do(c);
		return p;
	}

	// Asks a peer for its screen until it shows the text.
	static void Until(Peer p, string text, float seconds, int from = 0)
	{
		for (float t = 0; t < seconds && !p.Text.Substring(from).Contains(text); t += 0.2f) { p.Do("screen"); Thread.Sleep(200); }
		Assert.Contains(text, p.Text.Substring(from));
	}

	static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }
}
