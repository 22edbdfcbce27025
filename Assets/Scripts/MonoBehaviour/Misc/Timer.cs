/*
 * Adds each frame's time to GameInfo.officialTimer until every player has a placing entry.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	void Update () {
		if (GameInfo.placing.Count < GameInfo.gamePlayers.Length) {
			GameInfo.officialTimer += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Turning the component off stops Update, so the timer freezes.
	/// </summary>
	public void StopTimer() {
		enabled = false;
	}
}
