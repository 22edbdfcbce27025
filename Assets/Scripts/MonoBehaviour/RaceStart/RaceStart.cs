/*
 * Runs the pre-race sequence. It may first pick and load a new background track, then binds the
 * current multiplayer transport, then counts down. Single-player races show four one-second
 * countdown images; a tour first shows the round banner for four seconds. In multiplayer all peers
 * first sync. Only the host then runs the timed countdown and sends each step through SyncTimer,
 * while CountDownClient shows a step when called with its number. In every path the game state
 * moves to start and then play, and the object removes itself.
 */
using UnityEngine;
using System.Collections;

public class RaceStart : MonoBehaviour {
	
	public Texture2D[] img;
	public GameObject tourRound;
	
    private EffectSounds _effectSounds;   
	
	private GameObject _mainCamera;
	
	// multi-player
	private NetworkLevelLoad _NetworkLevelLoad;
	private UDPConnectionGUI _UDPConnectionGUI;	
	private OnLine_MasterServer _OnLine_MasterServer;	
	private OnLine_NetworkLevelLoad _OnLine_NetworkLevelLoad;	
	private BlueToothEntry _BlueToothEntry;
	private BlueTooth_NetworkLevelLoad _BlueTooth_NetworkLevelLoad;
    private AndroidJavaClass TapJoy;
	
	/// <summary>
	/// Start only begins Optimizer_BGM, which runs InitMultiPlayer before CountDown. This order
	/// matters because the multiplayer helpers use the fields InitMultiPlayer sets.
	/// </summary>
	void Start () {
		GameObject ge = GameObject.Find("_GameEngine");				
		_effectSounds = ge.GetComponent(typeof(EffectSounds)) as EffectSounds;
		StartCoroutine(Optimizer_BGM());
	}
	
	IEnumerator CountDown() {
		// SyncTimeBeforeRace clears MP_SyncComplete, then the loop waits a frame at a time until
		// the transport sets it again. Peers that are not the server do nothing more here.
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
			SyncTimeBeforeRace();
        	while (true) {
        		if (GameInfo.MP_SyncComplete == true) {
        			break;
				}
				yield return true;
			}
			if (MultiPlayerFindServer() == true) {
				StartCoroutine(CountDownSever());
			}
		} else {
			if (GameInfo.RaceMode == GameInfo.RaceModes.tour) {
				Instantiate(tourRound);
				yield return new WaitForSeconds(4f);
			}
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(0);
			
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(1);
			
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(2);
			
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(3);

            // The Android plugin's ad view is turned off when the race starts.
            TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
            TapJoy.CallStatic("SetAdViewEnable", false);

			GameInfo.gameState = GameInfo.GameStates.start;
	        
			yield return new WaitForSeconds(1.0f);
			// Destroy takes effect at the end of the frame, so the play state below is still set.
			if (gameObject != null) {
				Destroy(gameObject);
			}
			GameInfo.gameState = GameInfo.GameStates.play;
		}
	}
	
	/// <summary>
	/// Each SyncTimer call happens one second before the host shows the matching image. Step 4
	/// comes with the start state.
	/// </summary>
	IEnumerator CountDownSever() {
			SyncTimer(0);
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(0);
			
			SyncTimer(1);
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(1);

			SyncTimer(2);
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(2);
			
			SyncTimer(3);
			yield return new WaitForSeconds(1.0f);
			CountDownEvent(3);

			SyncTimer(4);
			GameInfo.gameState = GameInfo.GameStates.start;
	        
			yield return new WaitForSeconds(1.0f);
			if (gameObject != null) {
				Destroy(gameObject);
			}
			GameInfo.gameState = GameInfo.GameStates.play;
	}
	
		
	/// <summary>
	/// Steps below 4 show after 0.8 s. Step 4 or higher sets start, then play 0.8 s later. Nothing
	/// happens if the local player is no longer in the game.
	/// </summary>
	public IEnumerator CountDownClient(int id) {
		if (id < 4) {
			yield return new WaitForSeconds(0.8f);
			if (GameInfo.gamePlayers[GameInfo.playerId].inGame == true) {
				CountDownEvent(id);
			}
		} else {
			if (GameInfo.gamePlayers[GameInfo.playerId].inGame == true) {
				GameInfo.gameState = GameInfo.GameStates.start;            
				yield return new WaitForSeconds(0.8f);
				if (GameObject.Find("RaceStart(Clone)")) {
					Destroy(gameObject);
				}
				GameInfo.gameState = GameInfo.GameStates.play;
			}
		}
	}

	/// <summary>
	/// Steps 0 to 2 play sound 0 and step 3 plays sound 1. img needs at least four textures.
	/// </summary>
	void CountDownEvent(int num) {
		int gun = 0;
		if(num == 3) {
			gun = 1;
		}
		AudioPlayer(gun);
		
		guiTexture.texture = img[num];
	}
		
	void AudioPlayer(int num) {
        _effectSounds.AudioPlayer("effect", num);
	}
	
	/// <summary>
	/// Looks up the transport object for the current mode; the fields for other modes stay unset.
	/// </summary>
	void InitMultiPlayer() {
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			GameObject udpObj = GameObject.Find("WiFi_UDP(Clone)");			
			_NetworkLevelLoad = udpObj.GetComponent(typeof(NetworkLevelLoad)) as NetworkLevelLoad;
			_UDPConnectionGUI = udpObj.GetComponent(typeof(UDPConnectionGUI)) as UDPConnectionGUI;
		break;
		case GameInfo.MultiPlayerModes.online:
			GameObject olObj = GameObject.Find("Online(Clone)");	
			_OnLine_MasterServer = olObj.GetComponent(typeof(OnLine_MasterServer)) as OnLine_MasterServer;
			_OnLine_NetworkLevelLoad =  olObj.GetComponent(typeof(OnLine_NetworkLevelLoad)) as OnLine_NetworkLevelLoad;
		break;
		case GameInfo.MultiPlayerModes.blueTooth:
			GameObject btObj = GameObject.Find("BlueTooth(Clone)");	
			_BlueToothEntry = btObj.GetComponent(typeof(BlueToothEntry)) as BlueToothEntry;
			_BlueTooth_NetworkLevelLoad = btObj.GetComponent(typeof(BlueTooth_NetworkLevelLoad)) as BlueTooth_NetworkLevelLoad;
		break;
		}
	}
	
	
	void SyncTimeBeforeRace() {
		GameInfo.MP_SyncComplete = false;
		switch(GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			_NetworkLevelLoad.SyncTimeBeforeRace();
		break;
		case GameInfo.MultiPlayerModes.online:
			_OnLine_NetworkLevelLoad.SyncTimeBeforeRace();
		break;
		case GameInfo.MultiPlayerModes.blueTooth:
			_BlueTooth_NetworkLevelLoad.SyncTimeBeforeRace();
		break;
		}
	}
	
	void SyncTimer(int tm) {
		switch(GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			_NetworkLevelLoad.SyncTimer(tm);
		break;
		case GameInfo.MultiPlayerModes.online:
			_OnLine_NetworkLevelLoad.SyncTimer(tm);
		break;
		case GameInfo.MultiPlayerModes.blueTooth:
			_BlueTooth_NetworkLevelLoad.SyncTimer(tm);
		break;
		}
	}
	
	/// <summary>
	/// Returns true only when the current mode's check returns 1.
	/// </summary>
	bool MultiPlayerFindServer() {
		bool ok = false;
		switch (GameInfo.MultiPlayerMode) {
		case GameInfo.MultiPlayerModes.wifi:
			if (_UDPConnectionGUI.checkIsServer() == 1) {
				ok = true;
			}
		break;
		case GameInfo.MultiPlayerModes.online:
			if (_OnLine_MasterServer.OLcheckIsServer() == 1) {
				ok = true;
			}
		break;
		case GameInfo.MultiPlayerModes.blueTooth:
			if (_BlueToothEntry.BTcheckIsOwner() == 1) {
				ok = true;
			}
		break;
		}
		return ok;
	}
	
	
	/// <summary>
	/// When the optimizer is on, it makes up to audios.Length random picks for a track that differs
	/// from the current one. For example, with 3 tracks and current 1, picks of 1, 1, 2 choose 2.
	/// If every pick matches the current track, the track stays the same. The chosen track is
	/// loaded and the countdown waits for the load to finish.
	/// </summary>
	IEnumerator Optimizer_BGM() {
		GameObject ge = GameObject.Find("_GameEngine");				
		GameEngine _gameEngine = ge.GetComponent(typeof(GameEngine)) as GameEngine;
		if (_gameEngine.optimizer == true) {
			Optimizer _optimizer = ge.GetComponent(typeof(Optimizer)) as Optimizer;
			BgmPlayer _bgmPlayer = ge.GetComponent(typeof(BgmPlayer)) as BgmPlayer;
			for (int i = 0; i < _bgmPlayer.audios.Length; i++) {
				int _order = Random.Range(0, _bgmPlayer.audios.Length);
				if (_order != GameInfo.currentBgm) {
					GameInfo.currentBgm = _order;
					break;
				}
			}
			StartCoroutine(_optimizer.LoadBGM(GameInfo.currentBgm));
			while(_optimizer.loading == true) {
				yield return true;
			}
		}
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
			InitMultiPlayer();
		}
		StartCoroutine(CountDown());
		
		yield return new WaitForSeconds(1.0f);
	}

}
