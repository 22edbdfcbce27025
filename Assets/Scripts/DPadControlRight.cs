using UnityEngine;
using System.Collections;

// The right-handed D-pad: DPadControl's touch handling with the areas mirrored ("Hop" on the right).
public class DPadControlRight : DPadControl {
	void Awake() {
		// Awake runs before any Update, so the very first layout is already mirrored.
		rightHanded = true;
	}
}
