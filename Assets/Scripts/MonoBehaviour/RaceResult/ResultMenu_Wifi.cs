/*
 * Hides the alternate main-menu button until the Wi-Fi host is gone. It then hides try-again and
 * the normal main-menu button, shows the alternate one, and stops polling.
 */
using UnityEngine;
using System.Collections;

public class ResultMenu_Wifi : MonoBehaviour {
		
	public GameObject tryAgain;
	public GameObject MainMenu;
	public GameObject MainMenu2;
	
	void Start () {
		MainMenu2.active = false;
		StartCoroutine(ChkHost());
	}
	
	IEnumerator ChkHost() {
		while (true) {
			if (GameInfo.hostAlive == false) {
				tryAgain.active = false;
				MainMenu.active = false;
				MainMenu2.active = true;
				break;
			}
			yield return new WaitForSeconds(0.5f);
		}
		
	}
}
