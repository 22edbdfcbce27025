// The HopRace boot through the player's own scene and commands: the intro, then the main menu and its exit popup.
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void IntroThenTapReachesTheMainMenuAndEscapeOpensTheExitPopupThatHoldsTheMenuClosesAndQuits()
	{
		GameInfo.showPopup = false;
		Game g = new Game();
		Assert.Contains("texture Intro", g.Screen());
		g.Wait(3.2f);
		g.Do("tap 240 160");
		g.Wait(2f);
		string menu = g.Screen();
		Assert.DoesNotContain("Intro", menu);
		foreach (string button in new[] { "race", "multiPlayer", "option", "help" }) Assert.Contains("texture " + button + " ", menu);
		Assert.Equal(GameInfo.GameStates.menu, GameInfo.gameState);
		Assert.Equal("menuBG", GameObject.Find("MenuBgAudioSource").audio.clip.name);
		g.Do("tilt a 0 0");
		// A tilt with a value that is not a number prints the command's usage, "tilt X Y Z".
		Assert.Contains("tilt X Y Z", g.Output.ToString());
		g.Do("key Escape");
		g.Wait(0.5f);
		Assert.Contains("texture Exit(Clone)", g.Screen());
		// A second Escape while the popup is open, then a tap on race: exactly one popup remains
		// and the single race screen never opens, so the popup holds the menu.
		g.Do("key Escape", "wait 0.5", "tap race", "wait 2");
		string popup = g.Screen();
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(popup, "Exit\\(Clone\\)"));
		Assert.DoesNotContain("singleRace", popup);
		g.Do("tap close", "wait 0.5", "tap race", "wait 2");
		// Only the close button removes the popup and lets race open its screen.
		Assert.DoesNotContain("Exit(Clone)", g.Screen());
		Assert.Contains("texture singleRace", g.Screen());
		g.Do("tap main", "wait 2", "key Escape", "wait 0.5", "tap quit");
		Assert.True(EngineLoop.QuitRequested);
	}
}
