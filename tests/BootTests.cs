// The HopRace boot through the player's own scene and commands: the intro, then the main menu.
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void IntroThenTapReachesTheMainMenu()
	{
		Game g = new Game();
		Assert.Contains("texture Intro", g.Screen());
		g.Wait(3.2f);
		g.Do("tap 240 160");
		g.Wait(1.5f);
		Assert.DoesNotContain("Intro", g.Screen());
		Assert.Equal(GameInfo.GameStates.menu, GameInfo.gameState);
		Assert.True(GameObject.Find("MenuBgAudioSource").audio.isPlaying);
		Assert.Equal("menuBG", GameObject.Find("MenuBgAudioSource").audio.clip.name);
	}
}
