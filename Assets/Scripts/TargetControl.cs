using UnityEngine;
using System.Collections;

// Keeps the frog's aiming target (child 0, a GUITexture with AimTargetControl) on the frog's screen position.
public class TargetControl : MonoBehaviour {
	private Transform target;
	private GUITexture tex;

	void Start() {
		target = transform.GetChild(0);
		tex = target.GetComponent(typeof(GUITexture)) as GUITexture;
		(target.GetComponent(typeof(AimTargetControl)) as AimTargetControl).myFrog = gameObject;
	}

	void LateUpdate() {
		Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
		target.position = Vector3.zero;
		target.rotation = Quaternion.identity;
		tex.pixelInset = new Rect(p.x - tex.pixelInset.width * 0.5f, p.y - tex.pixelInset.height * 0.5f, tex.pixelInset.width, tex.pixelInset.height);
	}
}
