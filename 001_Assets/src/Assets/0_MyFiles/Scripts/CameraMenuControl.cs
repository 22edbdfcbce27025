using UnityEngine;
using System.Collections;

public class CameraMenuControl : MonoBehaviour {
	public void StartMoving(string menu, Transform target) {}
}
