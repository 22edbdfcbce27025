/*
 * Places the item box on one of two fixed screen insets, chosen by a static flag.
 */
using UnityEngine;

public class ItemBoxPosition : MonoBehaviour {
	
	public static bool itemBoxPosition = false;
	
	/// <summary>
	/// The flag is read only here, so changing it later does not move a box that already exists.
	/// </summary>
	void Start () {
		if (itemBoxPosition == false) {
			guiTexture.pixelInset = new Rect(170f, -150f, 60f, 190.4f);
		} else {
			guiTexture.pixelInset = new Rect(-230f, -150f, 60f, 190.4f);
		}
	}
	
	void Update () {
	}
}
