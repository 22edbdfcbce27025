// Wi-Fi multiplayer through the scripts over the stand-in's network. On loopback the in-test player hosts
// and a peer process joins, both broadcasting to 127.255.255.255; both have the machine's address, so the
// host advertises 127.0.0.1 and no traffic leaves loopback. As root, two peers in the namespaces of
// scripts/wifi-pair.sh play a whole race (each player then has its own address, as the scripts need).
using System;
using System.Diagnostics;
using System.IO;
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

	static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }
}
