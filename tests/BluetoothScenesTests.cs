// The three Bluetooth sample scenes, through their scripts as the player joins them.
using System;
using UnityEngine;
using Xunit;

public class BluetoothScenesTests
{
	// Slot centres in `tap X Y` coordinates, 0 to 8, row by row from the top.
	static readonly string[] Slot = { "130 270", "240 270", "350 270", "130 160", "240 160", "350 160", "130 50", "240 50", "350 50" };

	[Fact]
	public void TicTacToe_over_bluetooth_leader_moves_first_and_both_sides_see_the_result()
	{
		// The leader peer listens on a loopback port that is free at this moment, and this process
		// connects to it.
		int port = Game.FreePort();
		using (Peer leader = new Peer("TicTacToe", "--bluetooth-listen", port.ToString()))
		{
			Game me = new Game("TicTacToe", "--bluetooth-connect", port.ToString()).Paced();
			leader.WaitFor("Your Turn", me, 15);
			leader.Do("tap " + Slot[0]);
			// Each piece is shown 50 left of and 50 below the tapped slot centre: slot 0 (130,
			// 270) appears at (80, 220), and slot 1 (240, 270) at (190, 220).
			me.WaitFor("[pieceX] at (80, 220)", 5);
			me.WaitFor("Your Turn", 5);
			me.Do("tap " + Slot[3]);
			leader.Do("tap " + Slot[1]);
			me.WaitFor("[pieceX] at (190, 220)", 5);
			me.Do("tap " + Slot[4]);
			// The leader fills the top row (slots 0, 1 and 2) while this side takes 3 and 4, so
			// the leader wins on its third move.
			leader.Do("tap " + Slot[2]);
			me.WaitFor("Your Lose!", 5);
			leader.WaitFor("Your Win!", me, 5);
			leader.Do("click Play Again");
			me.WaitFor("Please wait...", 5);
			Assert.DoesNotContain("[pieceX]", me.Screen());
		}
	}

	[Fact]
	public void TicTacToe_shows_the_picker_again_after_a_cancel()
	{
		// A short picker time lets a cancelled picker come back within the 2.5 s wait. The field
		// is static, so the finally block puts back 5 s for the other tests.
		BluetoothManager.PickerSeconds = 0.3f;
		try
		{
			Game me = new Game("TicTacToe", "--bluetooth-connect", Game.FreePort().ToString()).Paced();
			me.Wait(2.5f);
			Assert.Contains("Please wait...", me.Screen());
		}
		finally { BluetoothManager.PickerSeconds = 5f; }
	}

	[Fact]
	public void SuperSimple_text_sent_shows_on_the_other_side_and_close_ends_both()
	{
		int port = Game.FreePort();
		using (Peer other = new Peer("SuperSimple", "--bluetooth-listen", port.ToString()))
		{
			Game me = new Game("SuperSimple", "--bluetooth-connect", port.ToString()).Paced();
			other.Do("click Show Picker");
			me.Do("click Show Picker");
			me.WaitFor("Close Connection", 15);
			me.Do("type hello frog", "click Send");
			me.Wait(1);
			other.WaitFor("label \"hello frog\"", me, 5);
			other.Do("click Close Connection");
			me.WaitFor("Show Picker", 5);
		}
	}

	[Fact]
	public void CameraColorAnimation_moves_red_green_blue_black_a_second_each()
	{
		Game g = new Game("CameraColorAnimation");
		// There are five samples, one second apart: red, green, blue, black, then red again, each
		// channel checked to within 0.1.
		float[][] expected = { new[] { 1f, 0f, 0f }, new[] { 0f, 1f, 0f }, new[] { 0f, 0f, 1f }, new[] { 0f, 0f, 0f }, new[] { 1f, 0f, 0f } };
		foreach (float[] rgb in expected)
		{
			g.Wait(1f);
			Color c = Camera.main.backgroundColor;
			Assert.True(Math.Abs(c.r - rgb[0]) < 0.1f && Math.Abs(c.g - rgb[1]) < 0.1f && Math.Abs(c.b - rgb[2]) < 0.1f, g.Screen());
		}
	}
}
