using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {
	public Transform cameraTarget;
	public bool lookAtCenter;
	public bool cameraReposition;
	public bool cameraMoveForFlip;
	public bool pressStatus;

	public void ResetCamStatus() {}
	public void FieldOfViewSwitcher(int track) {}
}
