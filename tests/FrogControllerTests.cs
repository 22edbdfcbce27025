// FrogController on a frog as the race scene holds it: each power code's hop, and the distance along the waypoints;
// then in a race, a Hop held down while the frog is in the air.
using UnityEngine;
using Xunit;

public class FrogControllerTests
{
	FrogController fc;

	// A "_GameEngine" whose waypoint container holds a straight line of points every 10 units along +z, and a frog at the origin facing +z.
	public FrogControllerTests()
	{
		EngineLoop.Reset();
		GameInfo.gamePlayers = new GameInfo.gamePlayer_data[] { new GameInfo.gamePlayer_data() };
		GameInfo.playerId = 0;
		GameInfo.gameState = GameInfo.GameStates.play;
		GameObject engine = new GameObject("_GameEngine");
		GameEngine ge = engine.AddComponent<GameEngine>();
		// Left disabled here; the distance and reset tests enable the frog themselves.
		ge.enabled = false;
		engine.AddComponent<EffectSounds>().item = new AudioClip[9];
		ge.waypointContainer = new GameObject("Waypoints");
		for (int i = 1; i <= 4; i++)
		{
			GameObject w = new GameObject("w" + i);
			w.transform.parent = ge.waypointContainer.transform;
			w.transform.position = new Vector3(0f, 0f, 10f * i);
		}
		GameObject frog = new GameObject("Frog");
		frog.AddComponent<Rigidbody>();
		frog.AddComponent<AudioSource>();
		frog.AddComponent<ItemController>().enabled = false;
		GameObject effects = new GameObject("Effects");
		effects.transform.parent = frog.transform;
		GameObject[] magic = new GameObject[11];
		for (int i = 0; i < magic.Length; i++) magic[i] = new GameObject("Effect" + i);
		effects.AddComponent<ItemEffectCreator>().magicEffects = magic;
		effects.AddComponent<FrogEyeTexAni>().enabled = false;
		fc = frog.AddComponent<FrogController>();
		fc.enabled = false;
		fc.GetWaypoints();
	}

	static void Run(float seconds)
	{
		// 0.02 s steps: one simulated second is 50 steps.
		for (float t = 0f; t < seconds; t += 0.02f) EngineLoop.Step(0.02f);
	}

	[Theory]
	[InlineData(2001f, 0.6f)] // charge tiers: the longer the pad is held, the longer the hop
	[InlineData(2002f, 1.2f)]
	[InlineData(2003f, 1.8f)]
	[InlineData(2004f, 2.4f)]
	[InlineData(0.1f, 3f)]    // held a second or more: the full run
	[InlineData(1f, 4f)]      // the leap
	[InlineData(10f, 5f)]     // speed-up hop
	[InlineData(3f, 1.5f)]    // super push
	[InlineData(1000f, 7f)]   // super leap
	[InlineData(200f, 1.5f)]  // the drop at the start
	public void Each_power_code_hops_forward_its_length_and_lands(float power, float length)
	{
		fc.FrogMoving(power, 0f);
		// Within 0.1 s the frog is off the ground; by 0.7 s it has landed flat with no velocity
		// left.
		Run(0.1f);
		Assert.True(fc.transform.position.y > 0.05f);
		Run(0.6f);
		Assert.Equal(length, fc.transform.position.z, 2);
		Assert.Equal(0f, fc.transform.position.x, 2);
		Assert.Equal(0f, fc.transform.position.y, 3);
		Assert.Equal(Vector3.zero, fc.rigidbody.velocity);
	}

	[Fact]
	public void The_direction_turns_the_frog_before_the_hop()
	{
		// 90 degrees turns the frog to +x, so the 3-unit full run lands at x = 3 with z unchanged.
		fc.FrogMoving(0.1f, 90f);
		Run(0.7f);
		Assert.Equal(3f, fc.transform.position.x, 2);
		Assert.Equal(0f, fc.transform.position.z, 2);
		Assert.Equal(1f, fc.transform.forward.x, 3);
	}

	[Fact]
	public void Effects_shorten_or_stop_the_hop()
	{
		// Slowed, the full run of 3 is halved to 1.5.
		fc.speedDownStatus = true;
		fc.FrogMoving(0.1f, 0f);
		Run(0.7f);
		Assert.Equal(1.5f, fc.transform.position.z, 2);
		fc.speedDownStatus = false;
		// The net stops the hop: z stays at the 1.5 of the previous hop.
		fc.netStatus = true;
		fc.FrogMoving(0.1f, 0f);
		Run(0.7f);
		Assert.Equal(1.5f, fc.transform.position.z, 2);
	}

	[Fact]
	public void Distance_grows_along_the_waypoints_until_all_are_passed()
	{
		fc.enabled = true;
		float last = -1f;
		for (int hop = 0; hop < 14; hop++)
		{
			fc.FrogMoving(0.1f, 0f);
			Run(0.5f);
			float distance = GameInfo.gamePlayers[0].distance;
			Assert.True(distance > last);
			last = distance;
		}
		// Four waypoints: once all are passed, currentWaypoint is 4, dropWaypoint is the last
		// index, 3, and distance reads 4.
		Assert.Equal(4, fc.currentWaypoint);
		Assert.Equal(3, fc.dropWaypoint);
		Assert.True(fc.getAllwaypoint);
		Assert.Equal(4f, last, 2);
	}

	[Fact]
	public void Reset_puts_a_frog_off_the_track_back_at_its_last_waypoint_facing_the_next()
	{
		fc.enabled = true;
		for (int hop = 0; hop < 5; hop++) { fc.FrogMoving(0.1f, 0f); Run(0.5f); }
		// Off to the side and turned away; the reset must bring it back to the waypoint at z = 10,
		// facing the next one along +z.
		fc.transform.position = new Vector3(30f, 0f, 15f);
		fc.transform.Rotate(0f, 120f, 0f);
		fc.outoftrack = true;
		Run(0.1f);
		Assert.True(fc.InTrouble("outoftrack"));
		fc.ResetPosition("outoftrack");
		Run(0.1f);
		Assert.False(fc.InTrouble("outoftrack"));
		Assert.Equal(new Vector3(0f, 0f, 10f), fc.transform.position);
		Assert.Equal(1f, fc.transform.forward.z, 3);
	}

	[Fact]
	public void A_Hop_held_down_while_the_frog_is_in_the_air_engages_once_it_lands()
	{
		Game g = ItemTests.Race();
		FrogPlayer fp = GameInfo.gamePlayers[0].frog.GetComponent<FrogPlayer>();
		g.Do("tap Hop", "wait 0.1");
		// The frog is in the air after the tap, so a press is not taken yet.
		Assert.False(fp.canPress);
		g.Do("hold Hop", "wait 3");
		Vector3 at = fp.transform.position;
		g.Wait(2f);
		Assert.True(Vector3.Distance(at, fp.transform.position) > 3f);
		g.Do("release");
	}
}
