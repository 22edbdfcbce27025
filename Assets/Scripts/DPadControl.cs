using UnityEngine;
using System.Collections;

// The left-handed D-pad: "Hop" (outer column) crouches the frog on touch and hops on release, held past
// holdTime it keeps hopping; "Leap" (inner column) leaps, held it keeps leaping. Tilt turns the frog from its first press.
public class DPadControl : MonoBehaviour {
	public float holdTime = 0.5f;
	protected bool rightHanded;
	private FrogPlayer fp;
	private GUITexture hop;
	private GUITexture leap;
	private GUITexture pressed;
	private int finger;
	private float pressTime;
	private bool departed;

	void Start() {
		fp = GameInfo.gamePlayers[GameInfo.playerId].frog.GetComponent(typeof(FrogPlayer)) as FrogPlayer;
		hop = transform.Find("Hop").guiTexture;
		leap = transform.Find("Leap").guiTexture;
	}

	void Update() {
		Rect r = guiTexture.pixelInset;
		// Hop takes 60% of the width: at 200 px, hop gets 120 and leap 80, with hop on the left
		// unless right-handed.
		float outer = r.width * 0.6f;
		hop.pixelInset = new Rect(rightHanded ? r.x + r.width - outer : r.x, r.y, outer, r.height);
		leap.pixelInset = new Rect(rightHanded ? r.x : r.x + outer, r.y, r.width - outer, r.height);

		// Leaving the race state releases the press so the held movement flags are cleared.
		if (!GameInfo.CheckGameStatus(0)) {
			Release();
			return;
		}
		// Tilt stays off until the first press.
		if (!departed)
			fp.SetCanApplyTilt(false);

		foreach (Touch t in Input.touches) {
			// Only one finger is tracked; other touches are ignored while it is down, and while
			// the frog cannot be pressed.
			if (pressed == null && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
				if (!fp.canPress)
					continue;
				if (hop.HitTest(t.position)) {
					pressed = hop;
					fp.DPadKeepDown();
				} else if (leap.HitTest(t.position)) {
					pressed = leap;
					fp.DPadLeapMove();
				} else {
					continue;
				}
				finger = t.fingerId;
				pressTime = 0;
				departed = true;
				fp.SetCanApplyTilt(true);
			} else if (pressed != null && t.fingerId == finger) {
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
					if (pressed == hop && !fp.frogKeepMove)
						StartCoroutine(HopUp());
					Release();
				} else if ((pressTime += Time.deltaTime) >= holdTime) {
					fp.frogKeepMove = pressed == hop;
					fp.frogKeepLeapMove = pressed == leap;
				}
			}
		}
	}

	// a tap shorter than the crouch still hops, once the frog can move
	private IEnumerator HopUp() {
		// Waits once for 0.05 s, then hops whether or not the frog can move.
		if (!fp.canMove)
			yield return new WaitForSeconds(0.05f);
		fp.DPadUp();
	}

	private void Release() {
		if (pressed != null) {
			fp.frogKeepMove = false;
			fp.frogKeepLeapMove = false;
		}
		pressed = null;
	}
}
