/*
 * Shows the current tournament round as a banner, then waits for the game to return to the menu
 * state before it removes itself.
 */
using UnityEngine;
using System.Collections;

public class TourRound : MonoBehaviour {

	public GUIText tourRound;
	
	/// <summary>
	/// Rounds 0, 1 and 2 each get their own banner text; any other value leaves the text empty.
	/// </summary>
	void Start () {
		string roundText = string.Empty;
		switch (GameInfo.myGameData.tourRound) {
		case 0:
			roundText = "FIRST ROUND!!";
			break;
		case 1:
			roundText = "SECOND ROUND!!";
			break;
		case 2:
			roundText = "FINAL ROUND!!";
			break;
		}
		tourRound.text = roundText;
		StartCoroutine(CheckGameState());
	}
	
	/// <summary>
	/// Polls every 0.2 s instead of every frame, and keeps the banner alive until the menu state
	/// appears.
	/// </summary>
	IEnumerator CheckGameState () {
		while(true) {
			if (GameInfo.gameState == GameInfo.GameStates.menu) {
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}
		Destroy(gameObject);
	}
}
