// Bluetooth multiplayer on the PC path: BlueToothTest's Unity network link, this process owning the room, a Peer process visiting.
using UnityEngine;
using Xunit;

public class BluetoothMultiplayerTests
{
	/// <summary>
	/// These commands take a fresh player from the intro (a tap after 3.2 s) through the main
	/// menu's multiPlayer button to the Bluetooth screen, and both processes run them.
	/// </summary>
	static readonly string[] ToBluetooth = { "wait 3.2", "tap 240 160", "wait 2", "tap multiPlayer", "wait 3", "tap bluetooth", "wait 1" };

	[Fact]
	public void Room_handshake_then_the_owners_finish_reaches_the_visitor()
	{
		// Tests in this process share GameInfo's static state and run one at a time, so the popup
		// flag and game state are reset before the run.
		GameInfo.popUpWin = false;
		GameInfo.gameState = GameInfo.GameStates.none;
		Game g = new Game().Paced();
		// The peer is disposed even when an assertion fails: it is asked to quit, then killed
		// after 3 s. The finally block also disconnects this process's network.
		using (Peer p = new Peer())
		try
		{
			// The peer's commands only go onto its standard input and are carried out in its own
			// process, while g.Do runs each command here in order.
			foreach (string c in ToBluetooth) p.Do(c);
			g.Do(ToBluetooth);
			g.Do("click Start Server");
			// While the peer waits for its Connect button, g keeps stepping frames, so this
			// process's server stays live.
			p.WaitFor("gui button \"Connect\"", g, 10);
			p.Do("tap 170 300");
			p.Do("type 127.0.0.1");
			p.Do("click Connect");
			g.WaitFor("texture createRoom", 10);
			p.WaitFor("texture createRoom", g, 5);

			g.Do("tap createRoom", "wait 1");
			(GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController)) as MultiPlayerController).selectTrack = 1;
			g.Do("tap selectTrack");
			p.WaitFor("gui button \"1 / 2\"", g, 10);
			p.Do("tap 429 192");
			p.Do("wait 0.5");
			p.Do("tap joinRoom");
			g.WaitFor("gui button \"PLAYER 2\"", 10);
			p.WaitFor("gui button \"PLAYER 2\"", g, 5);
			// Once both have joined, this process owns the room and the list holds two players.
			// The owner's own address slot reads 0.0.0.0.
			Assert.True(GameInfo.bt_Owner);
			Assert.Equal(2, GameInfo.blueToothList.playerNo);
			Assert.Equal("0.0.0.0", GameInfo.strNewIPAddress[0]);
			Assert.StartsWith("0.0.0.", GameInfo.strNewIPAddress[1]);
			Assert.Null(GameObject.Find("DefferentVersion(Clone)"));

			g.Do("tap ready");
			g.WaitFor("StopWatch(Clone)", 15);
			p.WaitFor("StopWatch(Clone)", g, 5);
			// This steps up to 15 s in 0.1 s frames until the race state is play, then waits one
			// more second.
			for (float t = 0; t < 15 && GameInfo.gameState != GameInfo.GameStates.play; t += 0.1f) g.Wait(0.1f);
			g.Wait(1f);

			// The owner's finish line reports each frog (FinishLine -> SyncRaceResult); the visitor gets the owner's record.
			BlueTooth_NetworkLevelLoad bnll = GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BlueTooth_NetworkLevelLoad)) as BlueTooth_NetworkLevelLoad;
			int other = GameInfo.playerId == 0 ? 1 : 0;
			GameInfo.officialTimer = 83.456f;
			bnll.SyncRaceResult(GameInfo.playerId);
			// The time 83.456 s is recorded as 01:23.45, which is minutes, seconds and hundredths
			// with the third decimal dropped, not rounded to .46.
			Assert.Equal("01:23.45", GameInfo.gamePlayers[GameInfo.playerId].record);
			p.WaitFor("Player 01:23.45\"", g, 5);
			GameInfo.officialTimer = 90.5f;
			// The other frog's result is also sent from the owner, so the visitor sees 90.5 s
			// shown as 01:30.50.
			bnll.SyncRaceResult(other);
			p.WaitFor("Player 01:30.50\"", g, 5);
			g.WaitFor("texture multiPlayer_backToLobby", 15);
			p.WaitFor("texture multiPlayer_backToLobby", g, 10);

			// Disconnect on the owner ends the session on both.
			g.Do("click Disconnect");
			// The trailing space keeps a longer texture name that begins with bluetooth from
			// matching.
			g.WaitFor("texture bluetooth ", 10);
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
			p.WaitFor("texture blueTooth_backToMain", g, 10);
		}
		finally { Network.Disconnect(); }
	}
}
