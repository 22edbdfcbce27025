// The HUD item icons fill the free slots in order.
using UnityEngine;
using Xunit;

public class ItemIconControlTests
{
	static ItemIconControl Engine()
	{
		EngineLoop.Reset();
		// With dPad at 0 the icons sit on the right (x over 400). Setting dPad to 1 and calling
		// IconRePosition moves them to the left (x under 100).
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
		// The three draws take tags ItemIcon1 to ItemIcon3 in call order, and the same item drawn
		// twice gets two icons.
		iic.DrawIcons("Net(Clone)");
		Assert.Equal("Icon_Net(Clone)", GameObject.FindWithTag("ItemIcon1").name);
		Assert.Equal("Icon_Super(Clone)", GameObject.FindWithTag("ItemIcon2").name);
		Assert.Equal("Icon_Net(Clone)", GameObject.FindWithTag("ItemIcon3").name);
		Assert.True(GameObject.FindWithTag("ItemIcon1").guiTexture.GetScreenRect().x > 400);

		iic.DeleteIcons("Icon_Super(Clone)", "ItemIcon2");
		// A frame is stepped before the check. The next draw then reuses freed slot 2 instead of
		// taking slot 4.
		EngineLoop.Step(0.02f);
		Assert.Null(GameObject.FindWithTag("ItemIcon2"));
		iic.DrawIcons("Super(Clone)");
		Assert.Equal("Icon_Super(Clone)", GameObject.FindWithTag("ItemIcon2").name);

		GameObject net = GameObject.FindWithTag("ItemIcon3");
		net.guiTexture.color = new Color(0.35f, 0.2f, 0.2f, 0.5f);
		// The icon was dimmed to a red of 0.35; ChangeIconColor brings red to 0.5.
		iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
		Assert.Equal(0.5f, net.guiTexture.color.r);

		GameInfo.dPad = 1;
		iic.IconRePosition();
		Assert.True(net.guiTexture.GetScreenRect().x < 100);
	}
}
