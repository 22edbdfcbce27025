using UnityEngine;
using System.Collections;

public class ItemIconControl : MonoBehaviour {
	public void DrawIcons(string itemName) {}
	public void DeleteIcons(string iconName, string slotTag) {}
	public void ChangeIconColor(string iconName, string slotTag) {}
	public void ResetStatus() {}
	public void ResetIconInfo() {}
	public void IconRePosition() {}
}
