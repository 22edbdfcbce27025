using UnityEngine;
using System.Collections;

// The ink splash on "Item_Ink": covers the screen, then fades out over showTime and hides.
public class EffectsItemInk : MonoBehaviour {
	public float showTime = 5f;

	public void ShowInk() {
		// Stopping first lets a second splash restart the fade at full strength.
		StopCoroutine("InkFade");
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		StartCoroutine("InkFade");
	}

	private IEnumerator InkFade() {
		float t = 0;
		// The fade also ends early if the texture is disabled elsewhere.
		while (t < showTime && guiTexture.enabled) {
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f * (1f - t / showTime));
			t += Time.deltaTime;
			yield return null;
		}
		guiTexture.enabled = false;
	}
}
