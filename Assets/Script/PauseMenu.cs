/*
 * Hides every sub-panel and its children when the pause menu wakes.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public GameObject[] subs;
	
	private void Awake(){
		foreach (GameObject go in subs)
		{
			go.SetActiveRecursively(false);
		}
	}	
}
