/*
 * Spawns obj[0] and then, with even odds, either obj[1] or obj[2].
 */
using UnityEngine;

public class OptionAniEffects : MonoBehaviour {

	public GameObject[] obj;

	void Awake () {
		Instantiate (obj[0]);
		int num = Random.Range (0, 2);
		if (num == 0) {
			Instantiate (obj[1]);
		} else {
			Instantiate (obj[2]);
		}
	}
}
