/*
 * Flies the menu camera to the target given to StartMoving, easing position and rotation each
 * frame. Within 0.05 units and 1 degree it snaps onto the target, clears it, and builds the menu
 * named by the stored string, mostly from MenuController.MenuUI by fixed index. Separately, every
 * touch that has just begun is raycast, and the collider hit receives OnTouchBegin. Start must
 * fetch the _GameEngine components before any menu opens.
 */
using UnityEngine;
using System.Collections;

// The menu camera: flies to a camera point and opens that menu on arrival; sends OnTouchBegin to touched menu decorations.
public class CameraMenuControl : MonoBehaviour {
	public float speed = 5f;

	private string _menu;
	private Transform _target;
	private MenuController _menuController;
	private MultiPlayerController _multiPlayerController;
	private BgmPlayer _bgmPlayer;

	void Start() {
		GameObject ge = GameObject.Find("_GameEngine");
		_menuController = ge.GetComponent(typeof(MenuController)) as MenuController;
		_multiPlayerController = ge.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		_bgmPlayer = ge.GetComponent(typeof(BgmPlayer)) as BgmPlayer;
	}

	/// <summary>
	/// The menu opens only on arrival; calling this again mid-flight replaces both the menu name
	/// and the target.
	/// </summary>
	public void StartMoving(string menu, Transform target) {
		_menu = menu;
		_target = target;
	}

	void Update() {
		// Touches are handled even when no flight is in progress.
		foreach (Touch touch in Input.touches) {
			RaycastHit hit;
			if (touch.phase == TouchPhase.Began && Physics.Raycast(camera.ScreenPointToRay(touch.position), out hit)) {
				hit.collider.gameObject.SendMessage("OnTouchBegin", touch, SendMessageOptions.DontRequireReceiver);
			}
		}

		if (_target == null) {
			return;
		}
		// Each frame covers a fixed fraction of the remaining gap, about 8% at 60 fps with speed
		// 5. The camera therefore never lands exactly, which is why the threshold below snaps it.
		transform.position = Vector3.Lerp(transform.position, _target.position, Time.deltaTime * speed);
		transform.rotation = Quaternion.Slerp(transform.rotation, _target.rotation, Time.deltaTime * speed);
		if (Vector3.Distance(transform.position, _target.position) < 0.05f && Quaternion.Angle(transform.rotation, _target.rotation) < 1f) {
			transform.position = _target.position;
			transform.rotation = _target.rotation;
			// The target is cleared before OpenMenu so the menu is built only once.
			_target = null;
			OpenMenu();
		}
	}

	private void OpenMenu() {
		if (_menu == "main" || _menu == "help") {
			// the tutorial's ways out land here still in play
			GameInfo.gameState = GameInfo.GameStates.menu;
			Time.timeScale = 1f;
		}
		switch (_menu) {
			case "main":
				Instantiate(_menuController.MenuUI[0]);
				break;
			case "race":
				Instantiate(_menuController.MenuUI[1]);
				break;
			case "option":
				Instantiate(_menuController.MenuUI[5]);
				break;
			case "raceResult":
				if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
					// the result table beside ResultMenu_Wifi's own buttons
					GameObject table = Instantiate(_menuController.MenuUI[4]) as GameObject;
					// The table's own TouchEvent buttons are switched off so only the Wi-Fi result
					// menu's buttons respond.
					foreach (Component button in table.GetComponentsInChildren(typeof(TouchEvent))) button.gameObject.active = false;
					Instantiate(_menuController.MenuUI[22]);
				} else if (GameInfo.RaceMode == GameInfo.RaceModes.tour) {
					Instantiate(_menuController.MenuUI[21]);
				} else {
					Instantiate(_menuController.MenuUI[4]);
					// Track unlocking is checked only when the first placing is the local player's
					// id.
					if ((int)GameInfo.placing[0] == GameInfo.playerId) {
						_menuController.CheckingUnlockTrack();
					}
					_menuController.CheckingUnlockTour();
				}
				break;
			case "tourMain":
				_menuController.TourMain();
				break;
			case "help":
			// help and multiPlayer pass their own name to MenuSwitcher; a menu name not listed
			// here opens nothing.
			case "multiPlayer":
				_menuController.MenuSwitcher(_menu);
				break;
			case "backToLobbyInGame":
				_menuController.BackToMultiPlayer("backToLobbyInGame");
				break;
			case "joinRoomAgain":
				_menuController.BackToMultiPlayer("gameRoom");
				break;
			case "backToMultiplayerMain":
				_multiPlayerController.MenuSwitcher("backToMultiplayerMain");
				_bgmPlayer.AudioMenuBGPlayer(0);
				break;
		}
	}
}
