// A single race through the player's scene and commands, and the rules it rests on: the ranking, and
// the records and unlocks a finish saves.
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests
{
	internal static Game Menu()
	{
		Random.seed = 7;
		GameInfo.showPopup = GameInfo.popUpWin = false;
		GameInfo.gameState = GameInfo.GameStates.none;
		Game g = new Game();
		g.Wait(3.2f);
		g.Do("tap 240 160");
		g.Wait(2f);
		return g;
	}

	[Fact]
	public void A_single_race_runs_from_the_menu_to_the_result_and_saves_it()
	{
		Game g = Menu();
		g.Do("tap race", "wait 2", "tap singleRace", "wait 3");
		Assert.Contains("text    TrackName \"1. Track1\" at (20, 124)", g.Screen());
		g.Do("tap selectTrack", "wait 3", "tap raceStart");
		g.WaitFor("RaceStart(Clone)", 10f);
		for (int i = 0; i < 200 && GameInfo.gameState != GameInfo.GameStates.play; i++) g.Wait(0.1f);
		string race = g.Screen();
		foreach (string hud in new[] { "Slot3", "Lane4", "Lap(Clone) \"Lap 1/1\"", "DPadLeft(Clone)" }) Assert.Contains(hud, race);
		g.Do("hold Hop");
		g.Wait(5f);
		Transform frog = GameInfo.gamePlayers[0].frog.transform;
		frog.Rotate(180f, 0f, 0f);
		Assert.True(GameInfo.gamePlayers[0].frog.GetComponent<FrogController>().InTrouble("upsidedown"));
		g.Wait(2f);
		Assert.True(frog.up.y > 0.99f);
		g.WaitFor("Placing(Clone)", 120f);
		g.Do("release");
		g.WaitFor("Record3 \"0", 120f);
		string result = g.Screen();
		for (int i = 0; i < 4; i++) Assert.Contains("Name" + i + " \"" + GameInfo.gamePlayers[(int)GameInfo.placing[i]].name, result);
		int place = GameInfo.placing.IndexOf(0);
		Assert.Equal(place + 1, GameInfo.gamePlayers[0].ranking);
		string[] places = { "0", "0", "0", "0" };
		places[place] = "1";
		Assert.Equal(string.Join("|", places), PlayerPrefs.GetString("raceRecord"));
		Assert.Equal(place == 0 ? 2 : 1, GameInfo.myGameData.unLockTrack);
		if (place == 0) g.Do("tap invitationDecline", "wait 1");
		GameInfo.dPad = 1; // the right-handed pad, its areas on it from the countdown
		g.Do("tap tryAgain");
		g.WaitFor("RaceStart(Clone)", 10f);
		Assert.Contains("texture Hop at (406.4, 0)", g.Screen());
		GameInfo.dPad = 0;
	}

	[Fact]
	public void Ranking_follows_the_placing_of_finished_frogs_then_the_distance_of_the_others()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("_GameEngine");
		GameEngine ge = go.AddComponent<GameEngine>();
		ge.enabled = false;
		GameInfo.gamePlayers = new GameInfo.gamePlayer_data[4];
		float[] distance = { 3f, 7f, 5f, 5f };
		for (int i = 0; i < 4; i++) GameInfo.gamePlayers[i] = new GameInfo.gamePlayer_data { distance = distance[i], record = string.Empty };
		GameInfo.placing.Clear();
		GameInfo.placing.Add(0);
		GameInfo.gamePlayers[0].record = "00:10.00";
		IEnumerator ranking = (IEnumerator)typeof(GameEngine).GetMethod("CalculateRanking", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ge, null);
		ranking.MoveNext();
		Assert.Equal(1, GameInfo.gamePlayers[0].ranking);
		Assert.Equal(2, GameInfo.gamePlayers[1].ranking);
		int r2 = GameInfo.gamePlayers[2].ranking, r3 = GameInfo.gamePlayers[3].ranking;
		Assert.Equal(new[] { 3, 4 }, new[] { Mathf.Min(r2, r3), Mathf.Max(r2, r3) });
	}

	[Fact]
	public void A_win_gives_a_star_a_best_time_and_the_next_track_a_loss_only_counts_the_place()
	{
		Game g = Menu();
		GameInfo.RaceMode = GameInfo.RaceModes.race;
		GameInfo.trackId = 1;
		GameInfo.playerId = 0;
		GameInfo.gamePlayers = new GameInfo.gamePlayer_data[4];
		for (int i = 0; i < 4; i++) GameInfo.gamePlayers[i] = new GameInfo.gamePlayer_data { frog = new GameObject("Frog" + i), record = "00:20.00" };
		GameInfo.gamePlayers[0].frog.tag = "Player";
		FinishLine line = new GameObject("Finish").AddComponent<FinishLine>();
		MenuController menu = GameObject.Find("_GameEngine").GetComponent<MenuController>();
		g.Wait(0.02f);
		line.FinishRace(0, 0);
		Assert.Equal("1|0|0|0", GameInfo.myGameData.raceRecord);
		Assert.StartsWith("1|0|", GameInfo.myGameData.trackRecord);
		Assert.StartsWith("00:20.00|0|", GameInfo.myGameData.bestTime);
		Assert.Equal(300, GameInfo.myGameData.point);
		Assert.True(menu.CheckingUnlockTrack());
		Assert.Equal(2, GameInfo.myGameData.unLockTrack);
		line.FinishRace(0, 3);
		Assert.Equal("1|0|0|1", GameInfo.myGameData.raceRecord);
		Assert.StartsWith("1|0|", GameInfo.myGameData.trackRecord);
		Assert.False(menu.CheckingUnlockTrack());
		Assert.Equal(2, PlayerPrefs.GetInt("unLockTrack"));
	}
}
