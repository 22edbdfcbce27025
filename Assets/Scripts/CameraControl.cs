using UnityEngine;
using System.Collections;

// The race chase camera: rides the track-preview follower, or stays behind the player's frog
// (heading kept while the frog is flipped, closer while the D-pad is held).
public class CameraControl : MonoBehaviour {
	public Transform cameraTarget;
	public bool lookAtCenter;
	public bool cameraReposition;
	public bool cameraMoveForFlip;
	public bool pressStatus;
	public float[] fieldOfViews;	// [0] default, [n] track n

	private Vector3 _back = Vector3.back;

	void LateUpdate() {
		if (!cameraTarget) {
			return;
		}
		// During a flythrough the camera sits 0.5 above the target and either faces the world
		// origin or copies the target's rotation.
		if (cameraTarget.GetComponent(typeof(FlythoughController))) {
			transform.position = cameraTarget.TransformPoint(0f, 0.5f, 0f);
			if (lookAtCenter) {
				transform.LookAt(Vector3.zero);
			} else {
				transform.rotation = cameraTarget.rotation;
			}
			return;
		}
		// The heading is recomputed only while cameraReposition is set. A flip alone keeps the
		// last heading, and y is zeroed so the camera stays level.
		if (cameraReposition) {
			_back = -cameraTarget.forward;
			_back.y = 0f;
			_back.Normalize();
		}
		if (cameraReposition || cameraMoveForFlip) {
			// The camera sits 3 units back while the D-pad is pressed, otherwise 4, and 0.5 up.
			// Lerp by deltaTime*5 eases it there.
			Vector3 pos = cameraTarget.position + _back * (pressStatus ? 3f : 4f) + Vector3.up * 0.5f;
			transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 5f);
		}
		transform.LookAt(cameraTarget);
	}

	public void ResetCamStatus() {
		cameraReposition = false;
		cameraMoveForFlip = false;
		pressStatus = false;
		camera.fieldOfView = fieldOfViews[0];
	}

	public void FieldOfViewSwitcher(int track) {
		// The track number indexes fieldOfViews directly, with 0 as the default.
		camera.fieldOfView = fieldOfViews[track];
	}
}
