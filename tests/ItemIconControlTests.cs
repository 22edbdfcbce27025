// The HUD item icons fill the free slots in order, and the D-pad's hold and release reach the player's frog.
using UnityEngine;
using Xunit;

public class ItemIconControlTests
{
	static ItemIconControl Engine()
	{
		EngineLoop.Reset();
		GameInfo.dPad = 0;
		ItemIconControl iic = new GameObject("_GameEngine").AddComponent<ItemIconControl>();
		iic.icons = new GameObject[] { new GameObject("Icon_Net", typeof(GUITexture)), new GameObject("Icon_Super", typeof(GUITexture)) };
		return iic;
	}

	[Fact]
	public void Icons_take_the_free_slots_in_order_and_a_deleted_icon_frees_its_slot()
	{
		ItemIconControl iic = Engine();
		iic.DrawIcons("Net(Clone)");
		iic.DrawIcons("Super(Clone)");
		iic.DrawIcons("Net(Clone)");
		Assert.Equal("Icon_Net(Clone)", GameObject.FindWithTag("ItemIcon1").name);
		Assert.Equal("Icon_Super(Clone)", GameObject.FindWithTag("ItemIcon2").name);
		Assert.Equal("Icon_Net(Clone)", GameObject.FindWithTag("ItemIcon3").name);
		Assert.True(GameObject.FindWithTag("ItemIcon1").guiTexture.GetScreenRect().x > 400);

		iic.DeleteIcons("Icon_Super(Clone)", "ItemIcon2");
		EngineLoop.Step(0.02f);
		Assert.Null(GameObject.FindWithTag("ItemIcon2"));
		iic.DrawIcons("Super(Clone)");
		Assert.Equal("Icon_Super(Clone)", GameObject.FindWithTag("ItemIcon2").name);

		GameObject net = GameObject.FindWithTag("ItemIcon3");
		net.guiTexture.color = new Color(0.35f, 0.2f, 0.2f, 0.5f);
		iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
		Assert.Equal(0.5f, net.guiTexture.color.r);

		GameInfo.dPad = 1;
		iic.IconRePosition();
		Assert.True(net.guiTexture.GetScreenRect().x < 100);
	}

	[Fact]
	public void A_hold_then_release_on_the_pad_crouches_then_hops_the_frog_and_a_long_hold_keeps_leaping()
	{
		Engine().gameObject.AddComponent<GameEngine>().enabled = false;
		new GameObject("MainCamera").AddComponent<CameraControl>().enabled = false;
		GameObject frog = new GameObject("Frog", typeof(Animation), typeof(Rigidbody));
		frog.AddComponent<FrogController>().enabled = false;
		frog.AddComponent<ItemController>().enabled = false;
		FrogPlayer fp = frog.AddComponent<FrogPlayer>();
		GameInfo.playerId = 0;
		GameInfo.gamePlayers = new GameInfo.gamePlayer_data[] { new GameInfo.gamePlayer_data { frog = frog, rule = "player" } };
		GameInfo.gameState = GameInfo.GameStates.play;

		GameObject pad = new GameObject("DPadLeft(Clone)", typeof(GUITexture), typeof(DPadControl));
		pad.transform.localScale = new Vector3(0, 0, 1);
		pad.guiTexture.pixelInset = new Rect(0, 0, 121, 176);
		foreach (string area in new[] { "Hop", "Leap" })
			new GameObject(area, typeof(GUITexture)).transform.parent = pad.transform;
		foreach (Transform t in pad.transform) t.localScale = new Vector3(0, 0, 1);
		EngineLoop.Step(0.02f);
		EngineLoop.Step(0.02f);

		Input.TouchDown(new Vector2(30, 80));
		for (int i = 0; i < 5; i++) EngineLoop.Step(0.02f);
		Assert.True(fp.isPress && fp.canMove);
		Input.TouchUp();
		for (int i = 0; i < 5; i++) EngineLoop.Step(0.02f);
		Assert.False(fp.isPress || fp.canMove || fp.frogKeepMove);

		Input.TouchDown(new Vector2(100, 80));
		for (int i = 0; i < 30; i++) EngineLoop.Step(0.02f);
		Assert.True(fp.frogKeepLeapMove && !fp.frogKeepMove);
		Input.TouchUp();
		EngineLoop.Step(0.02f);
		Assert.False(fp.frogKeepLeapMove);
		GameInfo.gameState = GameInfo.GameStates.none;
		EngineLoop.Reset();
	}
}
