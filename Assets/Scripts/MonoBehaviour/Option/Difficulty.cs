/*
 * Shows the marker for one difficulty level at a time, starting with the saved level.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {
	
	public GameObject[] subs;
	public GameObject[] marks;
	
	public int currentDifficulty = 0;
	
	void Start () {
		SwitchMark(GameInfo.myGameData.Difficulty);
	}
	
	/// <summary>
	/// Every marker is turned off first, so exactly one stays on. num must be a valid index into
	/// marks.
	/// </summary>
	public void SwitchMark(int num) {
		currentDifficulty = num;
		foreach (GameObject go in marks) {
			go.SetActiveRecursively(false);
		}
		marks[num].SetActiveRecursively(true);
	}	
}
