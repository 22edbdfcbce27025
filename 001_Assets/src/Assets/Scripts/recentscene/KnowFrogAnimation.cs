using UnityEngine;
using System.Collections;

public class KnowFrogAnimation : MonoBehaviour {
	public void FrogAniStatePlay(string str, int localFrogId) {}
	public void FrogMovingPlay(float power, float direction, int localFrogId) {}
	public void FrogPositionSetAgain(Vector3 _localPosition, Quaternion _localRotation, int localFrogId) {}
}
