// The online room handshake through the pages, against the login and master server stand-ins: this
// process hosts a room, a peer player process logs in, finds it in the lobby and joins. Both players
// are on this host (one IP), which the handshake does not mind; no namespaces needed.
extern alias master;
using System.Threading;
using UnityEngine;
using Xunit;

public class OnlineMultiplayerTests
{
	static Thread masterServer;

	static string[] Login(string id, string pw)
	{
		return new[] { "tap 240 160", "wait 2", "tap multiPlayer", "wait 1", "tap online", "wait 3", "tap onlineNew", "wait 1",
			"tap 270 195", "type " + id, "tap 270 155", "type " + pw, "tap onlineNewBtn", "wait 2",
			"tap 270 155", "type " + pw, "tap onlineLoginBtn", "wait 2", "tap 240 160", "wait 1", "tap onlineServer", "wait 1", "tap onlineGameLobby", "wait 1" };
	}

	[Fact]
	public void A_peer_finds_the_room_in_the_lobby_joins_it_and_both_see_two_ready_players()
	{
		int port = Game.FreePort();
		LoginServer login = new LoginServer(port);
		login.Start();
		if (masterServer == null) (masterServer = new Thread(() => master::MasterServer.Main(new[] { "--port", "16401" })) { IsBackground = true }).Start();
		string url = "http://127.0.0.1:" + port + "/HopRace/";
		try
		{
			Game host = new Game("--login-server", url).Paced();
			host.Wait(3.5f);
			host.Do(Login("frog1", "pw1"));
			host.WaitFor("texture createRoom", 5);
			host.Do("tap createRoom");
			((MultiPlayerController)GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController))).selectTrack = 1;
			host.Do("tap selectTrack", "wait 1");
			Assert.Contains("gui button \"frog1\"", host.Screen());
			Assert.Contains("text    RoomId \"100\"", host.Screen());

			using (Peer peer = new Peer("--login-server", url))
			{
				peer.Do("wait 3.5");
				foreach (string c in Login("frog2", "pw2")) peer.Do(c);
				peer.WaitFor("gui button \"100\"", host, 40);
				peer.Do("tap 81 190");
				peer.Do("tap joinRoom");
				peer.WaitFor("gui button \"frog1\"", host, 10);
				host.WaitFor("gui button \"frog2\"", 10);
				string room = host.Screen();
				Assert.Contains("texture ready", room);
				Assert.Equal(2, room.Split(new[] { "\"READY!\"" }, System.StringSplitOptions.None).Length - 1);
				host.Do("tap ready");
				host.WaitFor("Starting In", 2);
				peer.WaitFor("Starting In", host, 5);
			}
		}
		finally { Network.Disconnect(); login.Stop(); }
	}
}
