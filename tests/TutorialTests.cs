// The tutorial race from the help menu to its end: each step page stops time until its button
// (shown after 150 frames) is tapped, a missed Net box brings the GetItem page back, the net lands
// on the AI frog, and the finish returns to the help menu, from where the Option menu opens.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void Page(Game g, string page, float seconds, params string[] then)
	{
		g.WaitFor("Tutorial_" + page + "(Clone)", seconds);
		g.Wait(3.1f);
		g.Do(then);
	}

	[Fact]
	public void The_tutorial_runs_its_steps_retries_a_missed_item_and_returns_to_the_menus()
	{
		Game g = RaceTests.Menu();
		g.Do("tap help", "wait 1", "tap tutorial");
		g.WaitFor("Tutorial_Dpad(Clone)", 20f);
		string watch = Regex.Match(g.Screen(), "StopWatch.*").Value;
		Page(g, "Dpad", 1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(watch, Regex.Match(g.Screen(), "StopWatch.*").Value);
		Assert.Equal(2, GameInfo.gamePlayers.Length);
		Assert.False(GameInfo.gamePlayers[1].frog.activeSelf);
		Assert.Contains("texture Dpad at (0, 180)", g.Screen());
		g.Do("tap Dpad", "wait 0.1", "hold Hop");
		Page(g, "Tilt", 30f, "tap Tilt", "wait 0.1", "hold Hop");
		Page(g, "GetItem", 30f, "tap GetItem", "wait 0.1", "hold Hop", "tilt 0.5 0 0", "wait 0.4", "tilt 0 0 0");
		Page(g, "GetItem", 10f);
		Assert.Empty(GameInfo.gamePlayers[0].items);
		Assert.Equal(7.33f, GameInfo.gamePlayers[0].frog.transform.position.z, 1);
		g.Do("tap GetItem", "wait 0.1", "hold Hop");
		Page(g, "ClickItem", 10f);
		Assert.Contains("texture ClickItem at (405, 140)", g.Screen());
		Assert.Contains("Icon_Net(Clone) at (415, 140.5)", g.Screen());
		Assert.True(GameInfo.gamePlayers[1].frog.activeSelf);
		g.Do("tap ClickItem");
		Page(g, "UseItem", 10f, "tap UseItem", "wait 0.5");
		Assert.True(GameInfo.gamePlayers[1].frog.GetComponent<FrogController>().netStatus);
		Assert.Empty(GameInfo.gamePlayers[0].items);
		Page(g, "GoodJob", 15f, "tap tutorialRace", "wait 0.1", "hold Hop");
		g.WaitFor("texture rules at", 90f);
		g.Do("release");
		Assert.Equal(1f, Time.timeScale);
		g.Do("tap main", "wait 2", "tap option", "wait 2");
		Assert.Contains("texture myFrog", g.Screen());
		Assert.DoesNotContain("pauseOff", g.Screen());
	}
}
