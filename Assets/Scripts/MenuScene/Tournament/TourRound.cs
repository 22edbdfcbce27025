using UnityEngine;
using System.Collections;

public class TourRound : MonoBehaviour {

	public GUIText tourRound;
	
	void Start () {
		string num = string.Empty;
		switch (GameInfo.myGameData.tourRound) {
		case 0:
			num = "FIRST ROUND!!";
			break;
		case 1:
			num = "SECOND ROUND!!";
			break;
		case 2:
			num = "FINAL ROUND!!";
			break;
		}
		tourRound.text = num;
		StartCoroutine(CheckGameState());
	}
	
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
