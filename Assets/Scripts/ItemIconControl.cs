using UnityEngine;
using System.Collections;

// The item icons of the HUD: an icon Icon_<Item>(Clone) per picked item, tagged with its slot ItemIcon1-3,
// placed in the item box on the side away from the D-pad.
public class ItemIconControl : MonoBehaviour {
	public GameObject[] icons;				// icon prefabs named Icon_<Item>, each a GUITexture with ItemIconClickControl
	private GameObject[] slotIcons = new GameObject[3];
	private Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

	/// <summary>
	/// "(Clone)" is stripped, so a picked item's instance name maps to its prefab
	/// "Icon_&lt;Item&gt;". The icon goes into the lowest free slot. With all three slots full, or
	/// no matching prefab, nothing is drawn.
	/// </summary>
	public void DrawIcons(string itemName) {
		string iconName = "Icon_" + itemName.Replace("(Clone)", "");
		foreach (GameObject icon in icons) {
			if (icon.name != iconName)
				continue;
			for (int i = 0; i < slotIcons.Length; i++) {
				if (slotIcons[i] == null) {
					slotIcons[i] = Instantiate(icon) as GameObject;
					// Slot tags are 1-based: index 0 is "ItemIcon1".
					slotIcons[i].tag = "ItemIcon" + (i + 1);
					PlaceIcon(i);
					return;
				}
			}
		}
	}

	public void DeleteIcons(string iconName, string slotTag) {
		int i = SlotOf(iconName, slotTag);
		if (i >= 0) {
			Destroy(slotIcons[i]);
			slotIcons[i] = null;
		}
	}

	public void ChangeIconColor(string iconName, string slotTag) {
		int i = SlotOf(iconName, slotTag);
		if (i >= 0)
			slotIcons[i].guiTexture.color = normalColor;
	}

	public void ResetStatus() {
		foreach (GameObject icon in slotIcons)
			if (icon != null)
				Destroy(icon);
		ResetIconInfo();
	}

	/// <summary>
	/// This only forgets the references and destroys nothing. ResetStatus destroys first.
	/// </summary>
	public void ResetIconInfo() {
		for (int i = 0; i < slotIcons.Length; i++)
			slotIcons[i] = null;
	}

	public void IconRePosition() {
		for (int i = 0; i < slotIcons.Length; i++)
			if (slotIcons[i] != null)
				PlaceIcon(i);
	}

	/// <summary>
	/// Name and tag must both match, so the same item held in two slots is removed one slot at a
	/// time. A result of -1 makes callers do nothing.
	/// </summary>
	private int SlotOf(string iconName, string slotTag) {
		for (int i = 0; i < slotIcons.Length; i++)
			if (slotIcons[i] != null && slotIcons[i].name == iconName && slotIcons[i].tag == slotTag)
				return i;
		return -1;
	}

	// slot 1 at the top of the item box: right of the screen for the left-handed D-pad, left for the right-handed
	private void PlaceIcon(int i) {
		float rateX = Screen.width / 480f;
		float rateY = Screen.height / 320f;
		float x = GameInfo.dPad == 1 ? 15f : 415f;
		// Zero position and scale leave pixelInset alone to place the icon.
		slotIcons[i].transform.position = new Vector3(0, 0, 1);
		slotIcons[i].transform.localScale = new Vector3(0, 0, 1);
		// On the 480x320 layout slots sit at y 140.5, 77 and 13.5, sized 56. At 960x640 both rates
		// are 2, so slot 0 is at (30 or 830, 281), sized 112.
		slotIcons[i].guiTexture.pixelInset = new Rect(x * rateX, (140.5f - 63.5f * i) * rateY, 56f * rateX, 56f * rateY);
	}
}
