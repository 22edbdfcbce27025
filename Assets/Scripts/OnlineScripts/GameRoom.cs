/*
 * Runs the pre-race room screen for the wifi, online and Bluetooth multiplayer modes, using the
 * transport components that Start finds for the current GameInfo.MultiPlayerMode. Each OnGUI pass
 * shows the room number and track through RoomInfo, then redraws the player list, which rebuilds
 * _readyCnt. After that, ServerRoom or ClinetRoom compares that count and _timer to decide between
 * the start button, a waiting message or a countdown, and then switches menus. Update only counts
 * _timer down while the transport reports a start signal, and _bgmStop makes the music change and
 * the beep coroutine run once. GetPoint posts login fields to a server script and logs the reply.
 */
using UnityEngine;
using System.Collections;

public class GameRoom : MonoBehaviour {
	
	public GUISkin menuSkin;
	public GameObject roomId;
	public GameObject trackName;
	public GameObject startBtn;
	public GameObject waitingMsg;
	public GameObject cancelBtn;
	
	NetworkLevelLoad _NetworkLevelLoad;
	UDPConnectionGUI _UDPConnectionGUI;

	BlueToothEntry _BlueToothEntry;
	BlueTooth_NetworkLevelLoad _BlueTooth_NetworkLevelLoad;
	
	OnLine_MasterServer _OnLine_MasterServer;
	OnLine_NetworkLevelLoad _OnLine_NetworkLevelLoad;

	GameEngine _gameEngine;
	BgmPlayer _bgmPlayer;
	EffectSounds _effectSounds;
	MultiPlayerController _multiPlayerController;
	public GUITexture miniMap;
	public Texture2D[] mapImg;

	/// <summary>
	/// Countdown in seconds. The shown text uses (int)_timer, so starting at 6 it reads 5, 4, 3, 2,
	/// 1, then 0 below one second, and the menu switches once the value drops under zero.
	/// </summary>
	float _timer = 6.0f;
	/// <summary>
	/// Count of listed players whose status is 1 (READY). It is zeroed and recounted by the
	/// player-list methods on every GUI pass, so ServerRoom must run after the list is drawn, which
	/// is the order OnGUI uses.
	/// </summary>
	int _readyCnt;
	/// <summary>
	/// Set on the first pass that sees the start signal, so the music change and AudioPlayer start
	/// once rather than on every OnGUI call.
	/// </summary>
	bool _bgmStop;
	int[] gamePoint;

	GUIStyle _listStyle;
	GUIStyle _scoreStyle;

	void Awake () {
	}

	/// <summary>
	/// Both panels start hidden until ServerRoom or ClinetRoom picks one. The transport object must
	/// already exist under its "(Clone)" name, or GetComponent is called on null.
	/// </summary>
	void Start () {
		startBtn.SetActiveRecursively(false);
		waitingMsg.SetActiveRecursively(false);

		GameObject gameEngine = GameObject.Find("_GameEngine");
		_gameEngine = gameEngine.GetComponent(typeof (GameEngine)) as GameEngine;
		_bgmPlayer = gameEngine.GetComponent(typeof (BgmPlayer)) as BgmPlayer;
		_effectSounds = gameEngine.GetComponent(typeof (EffectSounds)) as EffectSounds;
		_multiPlayerController = gameEngine.GetComponent(typeof (MultiPlayerController)) as MultiPlayerController;


		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			GameObject WiFi = GameObject.Find("WiFi_UDP(Clone)");
			_NetworkLevelLoad = WiFi.GetComponent(typeof (NetworkLevelLoad)) as NetworkLevelLoad;
			_UDPConnectionGUI = WiFi.GetComponent(typeof (UDPConnectionGUI)) as UDPConnectionGUI;
			break;
		case GameInfo.MultiPlayerModes.online:
			GameObject Online = GameObject.Find("Online(Clone)");
			_OnLine_MasterServer = Online.GetComponent(typeof (OnLine_MasterServer)) as OnLine_MasterServer;
			_OnLine_NetworkLevelLoad = Online.GetComponent(typeof (OnLine_NetworkLevelLoad)) as OnLine_NetworkLevelLoad;
			break;
		case GameInfo.MultiPlayerModes.blueTooth:

			GameObject BlueTooth = GameObject.Find("BlueTooth(Clone)");
			_BlueToothEntry = BlueTooth.GetComponent(typeof (BlueToothEntry)) as BlueToothEntry;
			_BlueTooth_NetworkLevelLoad = BlueTooth.GetComponent(typeof (BlueTooth_NetworkLevelLoad)) as BlueTooth_NetworkLevelLoad;
			break;
		}

		_readyCnt = 0;

		// Clears cached asset bundles as the room opens.
		_gameEngine.Optimizer_ClearAssetBundle("all");
	}

	/// <summary>
	/// The countdown only advances while the mode's start signal is true. Scaling by deltaTime
	/// keeps it in real seconds whatever the frame rate.
	/// </summary>
	void Update () {
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			if (_UDPConnectionGUI.getStartGameSignal()) {
				_timer -= Time.deltaTime;
			}
			break;
		
		case GameInfo.MultiPlayerModes.online:
			if (_OnLine_MasterServer.OLgetStartGameSignal()) {
				_timer -= Time.deltaTime;
			}
			break;
		
		case GameInfo.MultiPlayerModes.blueTooth:
			if (_BlueToothEntry.BTgetStartGameSignal()) {
				_timer -= Time.deltaTime;
			}
			break;
		}
	}

	/// <summary>
	/// For a checkIsServer result of 1 the host room is drawn, for 0 the client room, and any other
	/// value draws neither. Bluetooth treats every value except 1 as a client.
	/// </summary>
	void OnGUI(){
		
		GUI.skin = menuSkin;
		
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			if (_UDPConnectionGUI.getGameRoomStart()) {
				RoomInfo();
					PlayerList();
				if (_UDPConnectionGUI.checkIsServer() == 1) ServerRoom();
				else if (_UDPConnectionGUI.checkIsServer() == 0) ClinetRoom();
			}
			break;
		case GameInfo.MultiPlayerModes.online:
			// An owner-exit value of 2 is first set to 1, so the return to the lobby fires only
			// once. Bluetooth's BTWhereIsOwner check has no such reset and repeats on every pass
			// while it returns 1.
			if(_OnLine_MasterServer.GetOwnerExit() == 2){
				_OnLine_MasterServer.SetOwnerExit(1);
				_multiPlayerController.MenuSwitcher("backToLobby");
			}
			
			if (_OnLine_MasterServer.OLgetGameRoomStart()) {
				
				RoomInfo();
				PlayerListforOnLineBlueTooth();
				if (_OnLine_MasterServer.OLcheckIsServer() == 1) ServerRoom();
				else if (_OnLine_MasterServer.OLcheckIsServer() == 0) ClinetRoom();
			}
	
			break;
		case GameInfo.MultiPlayerModes.blueTooth:
			if(_BlueToothEntry.BTWhereIsOwner() == 1){
				_multiPlayerController.MenuSwitcher("backToLobby");
			}
			
			if (_BlueToothEntry.BTgetGameRoomStart()) {
				RoomInfo();
				PlayerListforOnLineBlueTooth();
				if (_BlueToothEntry.BTcheckIsOwner() == 1) {
					ServerRoom();
                } else {
					ClinetRoom();
				}
			}
			break;
		}
		
	}

	/// <summary>
	/// Track ids are 1-based. For example, tId 3 shows Tracks[2] and mapImg[2]. An id of 0 or one
	/// above totalTracks leaves the previous name and map in place.
	/// </summary>
	void RoomInfo(){
		
		int tId = 0;
		
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			
			roomId.guiText.text = _UDPConnectionGUI.getRoomNo().ToString();

			tId = _UDPConnectionGUI.getTrackId();
			if (tId >= 1 && tId <= GameInfo.totalTracks) {
				trackName.guiText.text = _gameEngine.Tracks[tId-1].name;
				miniMap.guiTexture.texture = mapImg[tId-1];
			}
			break;
		
		case GameInfo.MultiPlayerModes.online:
			
			roomId.guiText.text = _OnLine_MasterServer.OLgetRoomNo().ToString();
			
			tId = _OnLine_MasterServer.OLgetTrackId();
			if (tId >= 1 && tId <= GameInfo.totalTracks) {
				trackName.guiText.text = _gameEngine.Tracks[tId-1].name;
				miniMap.guiTexture.texture = mapImg[tId-1];
			}
			break;
		
		case GameInfo.MultiPlayerModes.blueTooth:
			
			roomId.guiText.text = _BlueToothEntry.BTgetRoomNo().ToString();
			
			tId = _BlueToothEntry.BTgetTrackId();
			if (tId >= 1 && tId <= GameInfo.totalTracks) {
				trackName.guiText.text = _gameEngine.Tracks[tId-1].name;
				miniMap.guiTexture.texture = mapImg[tId-1];
			}
			break;
		}
	}

	/// <summary>
	/// Each entry is pipe-separated, with field 0 as the name and field 2 as the status. The index
	/// j walks the slots (at most 4), while i counts drawn rows, so numbering skips empty slots.
	/// For example, slots "A|x|1", "" and "B|y|0" draw PLAYER 1 A READY! and PLAYER 2 B with a
	/// blank status, leaving _readyCnt at 1.
	/// </summary>
	void PlayerList () {
		int cnt = _NetworkLevelLoad.getPlayerNum();
		
		if (cnt > 0) {
			int i = 0;
			_readyCnt = 0;
			string[] s = _NetworkLevelLoad.getPlayerInf();
			int posY = 135;
			
			// The loop stops once cnt rows are drawn, even if later slots hold data.
			for (int j = 0; i < cnt && j < s.Length && j < 4; j++) {
				if (s[j] == null || s[j] == string.Empty) {
					continue;
				}
				
				string[] myItem = s[j].ToString().Split('|');
				
				if (myItem.Length >= 3) {
					
					// The row whose slot IP matches this device's address uses highlight style 5.
					if (_UDPConnectionGUI.getIPAddress() == GameInfo.strNewIPAddress[j]) {
						_listStyle = menuSkin.customStyles[5];
					} else {
						_listStyle = menuSkin.customStyles[2];
					}
					
					GUI.Button(new Rect(50,posY,200,20), "PLAYER " + (i + 1).ToString(), _listStyle);
					GUI.Button(new Rect(150,posY,200,20), myItem[0], _listStyle);
					
					string status = string.Empty;
					if (myItem[2] == "1") {
						status = "READY!";
						_readyCnt++;
					} else if (myItem[2] == "2") {
						status = "In Game";
					}
					
					GUI.Button(new Rect(370,posY,200,20), status, _listStyle);
					
					// Rows are stacked 25 pixels apart from y 135.
					posY += 25;
					i++;
				}
			}
			
		}
	}
	

	/// <summary>
	/// Reads the per-slot arrays in GameInfo instead of a parsed string, with the player count
	/// taken from the mode's list. Bluetooth rows always use the plain styles. Online rows
	/// highlight this device's IP and also draw a score.
	/// </summary>
	void PlayerListforOnLineBlueTooth () {
		
		int cnt = 0;
		int i = 0;
	
		if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth) {
			cnt = GameInfo.blueToothList.playerNo;
		} else if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
			cnt = GameInfo.OnLineServerList.playerNo;
		}

		if (cnt > 0 ) {
			_readyCnt = 0;
			int posY = 135;

			for (int j = 0; j < 4 && i < 4; j++) {
				if (GameInfo.strNewUserName[j] == null || GameInfo.strNewUserName[j] == string.Empty) {
					continue;
				}
				
				if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth) {
					_listStyle = menuSkin.customStyles[2];
					_scoreStyle = menuSkin.customStyles[3];
				} else if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
					if (_OnLine_MasterServer.OLmyRealIP() == GameInfo.strNewIPAddress[j]) {
						_listStyle = menuSkin.customStyles[5];
						_scoreStyle = menuSkin.customStyles[6];
					} else {
						_listStyle = menuSkin.customStyles[2];
						_scoreStyle = menuSkin.customStyles[3];
					}
                        // With comma grouping and two decimals, the "n" format turns 12345 into
                        // "12,345.00". The Substring then drops the last three characters to give
                        // "12,345".
                        string Score = string.Format("{0:n}", GameInfo.iNewPoint[j]);  
                        Score = Score.Substring(0, Score.Length - 3); 
                        GUI.Button(new Rect(130,posY,200,20), Score, _scoreStyle);			
				}

				GUI.Button(new Rect(50,posY,200,20), "PLAYER " + (i + 1).ToString(), _listStyle);
				GUI.Button(new Rect(150,posY,200,20), GameInfo.strNewUserName[j], _listStyle);

				string status = string.Empty;
				if (GameInfo.iNewUserStatus[j] == 1) {
					status = "READY!";
					_readyCnt++;
				} else if (GameInfo.iNewUserStatus[j] == 2) {
					status = "In Game";
				}
				
				GUI.Button(new Rect(370,posY,200,20), status, _listStyle);
				
				posY += 25;
				i++;
			}
		}

	}

	/// <summary>
	/// The player count comes from the level-load component, but _readyCnt comes from the drawn
	/// list.
	/// </summary>
	void ServerRoom () {
		int cnt = 0;
		bool start = false;

		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			cnt = _NetworkLevelLoad.getPlayerNum();
			start = _UDPConnectionGUI.getStartGameSignal();
			break;
		case GameInfo.MultiPlayerModes.online:
			cnt = _OnLine_NetworkLevelLoad.OLgetPlayerNum();
			start = _OnLine_MasterServer.OLgetStartGameSignal();
			break;
		case GameInfo.MultiPlayerModes.blueTooth:
			cnt = _BlueTooth_NetworkLevelLoad.BTgetPlayerNum();
			start = _BlueToothEntry.BTgetStartGameSignal();
			break;
		}

		// Once start is signalled, the start button is hidden and the cancel button is disabled,
		// so the countdown can't be interrupted from this screen.
		if (start) {
			startBtn.SetActiveRecursively(false);
			waitingMsg.SetActiveRecursively(true);

			if (!_bgmStop) {
				_bgmPlayer.AudioMenuBGPlayer(1);

				StartCoroutine(AudioPlayer());
				cancelBtn.SetActiveRecursively(false);
				_bgmStop = true;
			}

			// Between one and zero seconds the text pins at 0. Below zero, MenuSwitcher("start")
			// is called on every GUI pass while this room stays active.
			if (_timer < 1) {
				waitingMsg.guiText.text = "Starting In ... " + 0;
				if (_timer < 0) {
					_multiPlayerController.MenuSwitcher("start");
				}
			} else {
				waitingMsg.guiText.text = "Starting In ... " + (int)_timer;
			}
		} else {
			// Start is offered only when more than one player is present and all of them are
			// ready. With 3 players and 3 READY the button shows. With 1 player, or 3 players and
			// 2 READY, the waiting message shows instead.
			if (cnt > 1 && _readyCnt == cnt) {
				startBtn.SetActiveRecursively(true);
				waitingMsg.SetActiveRecursively(false);
			} else {
				startBtn.SetActiveRecursively(false);
				waitingMsg.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Mirrors ServerRoom's countdown, but the client never gets a start button and shows
	/// "Waiting..." until the signal arrives.
	/// </summary>
	void ClinetRoom () {
		waitingMsg.SetActiveRecursively(true);

		bool start = false;
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			start = _UDPConnectionGUI.getStartGameSignal();
			break;
		case GameInfo.MultiPlayerModes.online:
			start = _OnLine_MasterServer.OLgetStartGameSignal();
			break;
		case GameInfo.MultiPlayerModes.blueTooth:
			start = _BlueToothEntry.BTgetStartGameSignal();
			break;
		}
				
		if (start) {
			if (!_bgmStop) {
				_bgmPlayer.AudioMenuBGPlayer(1);


				StartCoroutine(AudioPlayer());
				cancelBtn.SetActiveRecursively(false);
				_bgmStop = true;
			}
		
			if (_timer < 1) {
				waitingMsg.guiText.text = "Starting In ... " + 0;
				if (_timer < 0) {
					// After switching to "startClient", online mode raises its start-client signal
					// and Bluetooth clears its start signal, so the Bluetooth branch stops
					// counting down once the switch has happened.
					_multiPlayerController.MenuSwitcher("startClient");
					switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						break;
					case GameInfo.MultiPlayerModes.online:
						_OnLine_MasterServer.OLsetStartClientSignal(true);
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						_BlueToothEntry.BTsetStartGameSignal(false);
						break;
					}
				}
			} else {
				waitingMsg.guiText.text = "Starting In ... " + (int)_timer;
			}

		} else {
			waitingMsg.guiText.text = "Waiting...";
		}
	}

	/// <summary>
	/// The host waits 0.2 seconds before the beeps start. The loop then plays effect 22 five times,
	/// one second apart, in step with the five shown countdown numbers.
	/// </summary>
	IEnumerator AudioPlayer () {
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			if (_UDPConnectionGUI.checkIsServer() == 1) {
				yield return new WaitForSeconds(0.2f);
			}
			break;
		case GameInfo.MultiPlayerModes.online:
			if (_OnLine_MasterServer.OLcheckIsServer() == 1) {
				yield return new WaitForSeconds(0.2f);
			}
			break;
		case GameInfo.MultiPlayerModes.blueTooth:
			if (_BlueToothEntry.BTcheckIsOwner() == 1) {
				yield return new WaitForSeconds(0.2f);
			}
			break;
		}

	
		int k=0;
		while (k < 5){
			_effectSounds.AudioPlayer("effect",22);
			yield return new WaitForSeconds(1.0f);
			k ++;
		}
	}

	/// <summary>
	/// Must run through StartCoroutine, since yield return w waits for the POST to finish. The hash
	/// and online id go to Login.php under urlHeader. Either the error or the body is logged, and
	/// the request is disposed in both cases.
	/// </summary>
	public IEnumerator GetPoint () {
        string _username = GameInfo.myGameData.onlineId;
		string URL = GameInfo.urlHeader + "Login.php";
		WWWForm form = new WWWForm(); 
		form.AddField("login_hash", GameInfo.hashCode); 
		form.AddField("login_id", _username); 
		WWW w = new WWW(URL, form); 
		yield return w; 
		if (w.error != null) { 
			print(w.error); 
			w.Dispose(); 
		}
		else { 
			Debug.Log("w.data " + w.data);
			w.Dispose(); 
		} 
    }
}
