/*
 * Start fills the fields from saved data and turns remember on when a password was saved. OnGUI
 * draws the fields and message on a 480x320 layout scaled to the screen. Login posts the fields to
 * Login.php and waits; the reply is tab-separated, and "OK" in the first field means success.
 */
using UnityEngine;
using System.Collections;

// The online login page (MultiPlayerController.Pages[6]): id and password fields, the remember-me mark,
// and Login.php; on success it keeps the id (and the password if remembered) and opens the server list.
public class OnlineLogin : MonoBehaviour {
	public GUISkin menuSkin;
	public GameObject rememberMark;
	[HideInInspector]
	public string loginId;
	[HideInInspector]
	public string loginPw;

	MultiPlayerController _multiPlayerController;
	bool _remember;
	string _message = string.Empty;
	float _rateX;
	float _rateY;

	void Start () {
		_multiPlayerController = GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		loginId = GameInfo.myGameData.onlineId;
		loginPw = GameInfo.myGameData.onlinePw;
		// Remember is on exactly when a saved password exists.
		_remember = !string.IsNullOrEmpty(loginPw);
		rememberMark.SetActiveRecursively(_remember);
		_rateX = Screen.width / 480.0f;
		_rateY = Screen.height / 320.0f;
	}

	void OnGUI () {
		GUI.skin = menuSkin;
		loginId = GUI.TextField(new Rect(180*_rateX, 110*_rateY, 180*_rateX, 30*_rateY), loginId, GameInfo.nameMax);
		// Both fields are capped at GameInfo.nameMax characters.
		loginPw = GUI.PasswordField(new Rect(180*_rateX, 150*_rateY, 180*_rateX, 30*_rateY), loginPw, '*', GameInfo.nameMax);
		GUI.Label(new Rect(120*_rateX, 220*_rateY, 300*_rateX, 25*_rateY), _message);
	}

	public IEnumerator Login () {
		_message = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField("login_hash", GameInfo.hashCode);
		form.AddField("login_id", loginId);
		form.AddField("login_pw", loginPw);
		form.AddField("login_device", GameInfo.myGameData.name);
		WWW w = new WWW(GameInfo.urlHeader + "Login.php", form);
		yield return w;

		// A transport error is shown as the message text.
		if (w.error != null) {
			_message = w.error;
		} else {
			// A reply of "OK\t120" sets onlinePoint to 120.
			string[] reply = w.data.Split('\t');
			if (reply[0] == "OK") {
				GameInfo.myGameData.onlineId = loginId;
				// Without remember the saved password is emptied, so the next Start shows remember
				// off.
				GameInfo.myGameData.onlinePw = _remember ? loginPw : string.Empty;
				GameInfo.onlinePoint = int.Parse(reply[1]);
				PlayerPrefsX.SetMyGameData();
				_multiPlayerController.MenuSwitcher("onlineServerList");
			} else {
				_message = "Wrong ID or password";
			}
		}
		// The request is disposed only after its reply has been read.
		w.Dispose();
	}

	public void ClickRememberMark () {
		_remember = !_remember;
		rememberMark.SetActiveRecursively(_remember);
	}
}
