using UnityEngine;
using System.Collections;

// The online server list (MultiPlayerController.Pages[8]): one row, the master server the scene names;
// a tap on it sets MultiPlayerController.gameServer and starts the Online object that reads it.
public class OnlineServerList : MonoBehaviour {
	public GUISkin menuSkin;
	public string server = "127.0.0.1";

	MultiPlayerController _multiPlayerController;

	void Start () {
		_multiPlayerController = GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		// "0" differs from the default server value, so the row starts in the normal button style.
		_multiPlayerController.gameServer = "0";
	}

	void OnGUI () {
		GUI.skin = menuSkin;
		// Absolute pixel rect, not scaled by screen size. The selected row uses customStyles[5].
		if (GUI.Button(new Rect(140, 140, 200, 40), server, _multiPlayerController.gameServer == server ? menuSkin.customStyles[5] : menuSkin.button)) {
			_multiPlayerController.gameServer = server;
			_multiPlayerController.MenuSwitcher("onlineObjectStart");
		}
	}
}
