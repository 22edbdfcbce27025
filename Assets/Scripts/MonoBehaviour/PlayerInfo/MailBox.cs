/*
 * Turns off every sub-object of the mail box on start.
 */
using UnityEngine;

public class MailBox : MonoBehaviour {
	public GameObject[] subs;
	private MenuController _menuController;
	
	void Start () {
		foreach(GameObject go in subs) {
			go.SetActiveRecursively(false);
		}
	}
}
