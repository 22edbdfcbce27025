/*
 * Copies GameInfo.GetCurrentTime() into the attached text every 0.05 s for as long as the object
 * exists.
 */
using UnityEngine;
using System.Collections;

public class StopWatch : MonoBehaviour {
	
	void Start () {
		StartCoroutine(PlayStopWatch());
	}
	
	IEnumerator PlayStopWatch () {
		while(true) {
			guiText.text = GameInfo.GetCurrentTime();
			yield return new WaitForSeconds(0.05f);
		}
	}
	
}
