/*
 * Register posts the id and password to Register.php and waits. Only a body of exactly "OK" counts
 * as success: the id is kept, the saved password is emptied, and the login page opens, where Start
 * fills in the id. Anything else shows the refusal message.
 */
using UnityEngine;
using System.Collections;

// The new-account page (MultiPlayerController.Pages[7]): id and password fields and Register.php;
// on success it keeps the new id and goes back to the login page.
public class OnlineNew : MonoBehaviour {
	public GUISkin menuSkin;
	[HideInInspector]
	public string newId = string.Empty;
	[HideInInspector]
	public string newPw = string.Empty;

	MultiPlayerController _multiPlayerController;
	string _message = string.Empty;
	float _rateX;
	float _rateY;

	void Start () {
		_multiPlayerController = GameObject.Find("_GameEngine").GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		_rateX = Screen.width / 480.0f;
		_rateY = Screen.height / 320.0f;
	}

	void OnGUI () {
		GUI.skin = menuSkin;
		// Both fields are capped at GameInfo.nameMax characters.
		newId = GUI.TextField(new Rect(180*_rateX, 110*_rateY, 180*_rateX, 30*_rateY), newId, GameInfo.nameMax);
		newPw = GUI.PasswordField(new Rect(180*_rateX, 150*_rateY, 180*_rateX, 30*_rateY), newPw, '*', GameInfo.nameMax);
		GUI.Label(new Rect(120*_rateX, 220*_rateY, 300*_rateX, 25*_rateY), _message);
	}

	public IEnumerator Register () {
		_message = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField("login_hash", GameInfo.hashCode);
		form.AddField("login_id", newId);
		form.AddField("login_pw", newPw);
		WWW w = new WWW(GameInfo.urlHeader + "Register.php", form);
		yield return w;

		if (w.error != null) {
			_message = w.error;
		} else if (w.data == "OK") {
			GameInfo.myGameData.onlineId = newId;
			// The saved password is emptied so the login page opens with remember off and an empty
			// password field.
			GameInfo.myGameData.onlinePw = string.Empty;
			_multiPlayerController.MenuSwitcher("onlineLogin");
		} else {
			_message = "This ID cannot be used";
		}
		w.Dispose();
	}
}
