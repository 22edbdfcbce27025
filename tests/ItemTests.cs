// Items in a single race: a box picked up (once, by one frog), its icon, an attack aimed at a frog and its effect's end;
// then ItemController's rules: the touched frog an attack hits, and an immune frog.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ItemTests
{
	internal static Game Race()
	{
		Game g = RaceTests.Menu();
		g.Do("tap race", "wait 2", "tap singleRace", "wait 3", "tap selectTrack", "wait 3", "tap raceStart");
		// This waits up to 200 frames of 0.1 s (20 s in all) for the race state to reach play.
		for (int i = 0; i < 200 && GameInfo.gameState != GameInfo.GameStates.play; i++) g.Wait(0.1f);
		return g;
	}

	static FrogController Fc(int i) { return GameInfo.gamePlayers[i].frog.GetComponent<FrogController>(); }

	[Fact]
	public void A_net_picked_up_is_aimed_at_a_frog_ahead_which_is_netted_for_8_seconds()
	{
		Game g = Race();
		g.Wait(3f);
		Transform player = GameInfo.gamePlayers[0].frog.transform;
		// The box from index 2 of the item list is placed 0.6 units ahead of the player, so the
		// next hop picks it up, storing item code "2" and showing Icon_Net.
		Object.Instantiate(GameObject.Find("_GameEngine").GetComponent<ItemCreateControl>().items[2], player.position + player.forward * 0.6f, Quaternion.identity);
		g.Do("tap Hop");
		g.WaitFor("Icon_Net(Clone)", 3f);
		Assert.Equal("2", (string)GameInfo.gamePlayers[0].items[0]);
		g.Do("tap Icon_Net(Clone)", "wait 0.1");
		Match aim = Regex.Match(g.Screen(), @"texture AimTarget at \(([-\d.]+), ([-\d.]+)\)");
		Assert.True(aim.Success);
		// The tap lands 32 units right of and 32 above the reported AimTarget position.
		g.Do("tap " + (float.Parse(aim.Groups[1].Value) + 32) + " " + (float.Parse(aim.Groups[2].Value) + 32), "wait 0.5");
		Assert.DoesNotContain("Icon_Net", g.Screen());
		Assert.Empty(GameInfo.gamePlayers[0].items);
		FrogController netted = null;
		// Whichever of frogs 1 to 3 has netStatus set is taken as the target.
		for (int i = 1; i < 4; i++) if (Fc(i).netStatus) netted = Fc(i);
		Assert.NotNull(netted);
		Vector3 at = netted.transform.position;
		// The net lasts 8 s: after 6 s the frog is still netted and has not moved along z, and
		// after 8 s in all it is free.
		g.Wait(6f);
		Assert.True(netted.netStatus);
		Assert.Equal(at.z, netted.transform.position.z, 1);
		g.Wait(2f);
		Assert.False(netted.netStatus);
	}

	[Fact]
	public void A_box_two_frogs_enter_in_the_same_frame_gives_its_item_once()
	{
		Game g = Race();
		Vector3 at = new Vector3(30f, 0f, 30f);
		// Both frogs are moved onto the box's spot before it appears, and the sum of their item
		// counts shows that only one got it.
		Fc(1).transform.position = Fc(2).transform.position = at;
		Object.Instantiate(GameObject.Find("_GameEngine").GetComponent<ItemCreateControl>().items[2], at, Quaternion.identity);
		g.Wait(0.1f);
		Assert.Equal(1, GameInfo.gamePlayers[1].items.Count + GameInfo.gamePlayers[2].items.Count);
	}

	[Fact]
	public void An_attack_hits_the_best_placed_frog_touched_and_passes_an_immune_frog_by()
	{
		Game g = Race();
		for (int i = 0; i < 4; i++) GameInfo.gamePlayers[i].ranking = i + 1;
		ItemCreateControl.attackFrog.Clear();
		ItemCreateControl.attackFrog.Add(3);
		ItemCreateControl.attackFrog.Add(2);
		// Rankings are 1 to 4 by index. Of the touched frogs 3 and 2, the better-ranked frog 2 is
		// picked, even though 3 was added first.
		Assert.Equal(2, GameObject.Find("_GameEngine").GetComponent<ItemCreateControl>().GetFirstFrogId());
		ItemCreateControl.attackFrog.Clear();
		// Frog 1 is marked immune, so after ExecuteItem(3, 1) frog 1 stays unslowed and frog 2 is
		// slowed. The "3" added to player 0's list is used up.
		Fc(1).beAttackStatus = true;
		GameInfo.gamePlayers[0].items.Add("3");
		GameInfo.gamePlayers[0].frog.GetComponent<ItemController>().ExecuteItem(3, 1);
		Assert.False(Fc(1).speedDownStatus);
		Assert.True(Fc(2).speedDownStatus);
		Assert.Empty(GameInfo.gamePlayers[0].items);
	}
}
