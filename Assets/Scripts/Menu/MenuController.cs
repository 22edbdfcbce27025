/*
 * Runs the game's menu flow. MenuSwitcher receives a string id from buttons and popups, removes
 * the current menu clones through ClearMenuObj, creates the next prefab from MenuUI or Popups, and
 * moves the camera through GameEngine. Track selection, the tournament bracket, frog
 * customisation, settings, pause and popups share state: the fields here (_currentTrack,
 * _frogModel and _frogSkin, staged slider values) and the static GameInfo data, which
 * PlayerPrefsX.SetMyGameData persists. Single race, tournament and tutorial start through the
 * Optimizer coroutine, which first waits for terrain loading when GameEngine.optimizer is set.
 * Start must run before any menu call, because it caches the sibling components and the screen
 * scale ratios.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuController : MonoBehaviour {
	/// <summary>
	/// Prefabs addressed by fixed index throughout (for example, 2 carries SelectTrack, 6 MyFrog,
	/// 11 Difficulty, 15 Tournament, 18 and 19 SubNavi), so reordering this array changes which
	/// screen each case opens. ClearMenuObj finds clones by prefab name plus "(Clone)".
	/// </summary>
	public GameObject[] MenuUI;
	/// <summary>
	/// Index 0 or 1 is picked by race mode for the pause confirmations, 2 is the settings save
	/// prompt, 3 the data reset prompt and 4 the tour retry prompt.
	/// </summary>
	public GameObject[] Popups;
	
	private GameEngine _gameEngine;
	
	
	/// <summary>
	/// Public so other scripts can read it but hidden from the inspector; loaded from the saved
	/// name when the frog screen opens and stored again on saveFrog.
	/// </summary>
	[HideInInspector]
	public string frogName;
	/// <summary>
	/// Wraps within 0..2 in MyFrog; _frogSkin is zero-based because SkinSwitcher subtracts one from
	/// its id.
	/// </summary>
	private int _frogModel;
	private int _frogSkin;
	
	/// <summary>
	/// These defaults match ResetOptionValue; they are only staged and reach GameInfo when
	/// SaveOptionInfo runs.
	/// </summary>
	private float _tiltValue = -20f;
	private float _fxValue = 0.5f;
	private float _bgValue = 0.5f;
	
	private MyFrog _myFrog;
	private Tournament _tour;
	private SelectTrack _selectTrack;
	private Difficulty _difficulty;
	private SubNavi _subNavi;
	private BgmPlayer _bgmPlayer;
	
	/// <summary>
	/// Read by PopUp("popupNew"): true means confirming leaves to the main menu or lobby, false
	/// means restarting in the current race mode.
	/// </summary>
	private bool _pauseMainMenu;
	/// <summary>
	/// false stands for the left layout (dPad 0), true for the right (dPad 1), as SaveOptionInfo
	/// converts it.
	/// </summary>
	private bool _dPadValue;
	/// <summary>
	/// One-based track number, used as Tracks[_currentTrack-1]; shared by the track viewer, tour
	/// switcher, TourStart and RaceStart, so whichever screen set it last decides the race that
	/// starts.
	/// </summary>
	private int _currentTrack;
	
	/// <summary>
	/// Working copy of GameInfo.frogNames that GetFrogName consumes, so no name is drawn twice in
	/// one bracket.
	/// </summary>
	private ArrayList _frogNames = new ArrayList();
	private CameraControl _cameraControl;
	private EffectSounds _effectSounds;
	
	/// <summary>
	/// Saved when pausing and restored when unpausing.
	/// </summary>
	private GameInfo.GameStates _previousGameState;
	
	private Tutorial _tutorial;
	
	private Optimizer _optimizer;
	/// <summary>
	/// Holds the failed-mark objects made by TourArrangePlayers; they are not children of the
	/// tournament prefab, so TourClearGarbageObj destroys them from this list.
	/// </summary>
	private ArrayList _garbageColler = new ArrayList();
	
	/// <summary>
	/// Gate for Optimizer_FrogSkin: while false, new skin requests do nothing.
	/// </summary>
	private bool _optimizerDone;
	/// <summary>
	/// Layout reference size; _rateX and _rateY scale the hard-coded pixel rectangles. At 960x640
	/// both rates are 2, so the left d-pad mark lands at x = 275*2 = 550.
	/// </summary>
	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;
	private float _rateX;
	private float _rateY;
	
	
	// Use this for initialization
	void Start () {
		// All of these must sit on the same GameObject as this script; the camera is found by the
		// object name "MainCamera".
		_gameEngine = GetComponent(typeof(GameEngine)) as GameEngine;
		
		_effectSounds = GetComponent(typeof(EffectSounds)) as EffectSounds;
		_bgmPlayer = GetComponent(typeof(BgmPlayer)) as BgmPlayer;
		_cameraControl = (GameObject.Find("MainCamera").GetComponent(typeof(CameraControl)) as CameraControl);
		
		// _optimizer is fetched only when the flag is set, and every later use is behind the same
		// flag.
		if(_gameEngine.optimizer){
			_optimizer = GetComponent(typeof(Optimizer)) as Optimizer;
		}
		// Starts true so the first skin request can run.
		_optimizerDone = true;
		
		// Computed once; later resolution changes are not picked up.
		_rateX = Screen.width / _defaultWidth;
		_rateY = Screen.height / _defaultHeight;
	}
	
	/// <summary>
	/// Central dispatcher for menu ids; an unknown id does nothing. Cases guarded by
	/// GameInfo.showPopup are ignored while the settings save prompt is open.
	/// </summary>
	public void MenuSwitcher(string id){
		switch(id){
			case "main":
				_gameEngine.ClearGame();
				ClearMenuObj("all");
				_gameEngine.CameraMenuSwitcher("main",0);
				// Started by name, so the coroutine's name must stay DelayMenuAudio; the music
				// starts one second after the menu appears.
				StartCoroutine("DelayMenuAudio");
				break;
			case "race":
				if(!GameInfo.showPopup){
					// RaceMenu removes any preview track and restores the floor lightmap before
					// the camera moves.
					RaceMenu();
					ClearMenuObj("all");
					_gameEngine.CameraMenuSwitcher("race",0);
				}
				break;
			case "difficulty":
				ClearMenuObj("all");
				GameObject dcIns = Instantiate(MenuUI[11]) as GameObject;
				// The difficultyEasy/Medium/Hard/Save cases use this reference, so "difficulty"
				// must have been opened first.
				_difficulty = dcIns.GetComponent(typeof(Difficulty)) as Difficulty;
				break;
			case "difficultyEasy":
				_difficulty.SwitchMark(0);
				break;
			case "difficultyMedium":
				_difficulty.SwitchMark(1);
				break;
			case "difficultyHard":
				_difficulty.SwitchMark(2);
				break;
			case "difficultySave":
				// Stores the marked difficulty, persists it and re-enters the option screen
				// through a recursive call.
				GameInfo.myGameData.Difficulty = _difficulty.currentDifficulty;
				PlayerPrefsX.SetMyGameData();
				MenuSwitcher("option");
				break;
			case "singleRace":
				// Clears the new-track flag that CheckingUnlockTrack raises, once the player opens
				// single race.
				if(GameInfo.myGameData.newTrack>0){
					GameInfo.myGameData.newTrack = 0;
					PlayerPrefsX.SetMyGameData();
				}
				
				ClearMenuObj("all");
				// The track selection screen is built only after the Optimizer coroutine has
				// finished loading.
				StartCoroutine(Optimizer(id));
				break;
			case "selectTrack":
				// Sets race mode and spawns the waypoints for _currentTrack before the menus are
				// cleared; the preview track itself is kept.
				StartSingleRace();
				PreViewTrack();
				ClearMenuObj("all");
				_bgmPlayer.AudioMenuBGPlayer(1);
				Instantiate(MenuUI[3]);
				break;
			case "nextTrack":
				TrackViewer("next");
				break;
			case "prevTrack":
				TrackViewer("prev");
				break;
			case "raceStart":
				// RaceStart stores the track id and saves progress; ClearMenuObj follows and
				// removes the select screen.
				RaceStart();
				ClearMenuObj("all");
				break;
			case "raceStartNextTrack":
				ClearMenuObj("all");
				// Uses myGameData.currentTrack, which CheckingUnlockTrack advances to the newly
				// unlocked track.
				RaceStartNextTrack();
				break;
			case "raceResult":
				ClearMenuObj("all");
				GameInfo.gameState = GameInfo.GameStates.menu;
				_gameEngine.CameraMenuSwitcher("raceResult",0);
				break;
			case "tryAgain":
				TryAgain();
				ClearMenuObj("all");
				break;
			case "pauseMenu":
				ClearMenuObj("all");
				Instantiate(MenuUI[12]);
				break;
			case "pauseOn":
				PauseMenu("on");
				break;
			case "pauseOff":
				PauseMenu("off");
				break;
			// Differs from pauseMain only in _pauseMainMenu, which PopUp reads when the player
			// confirms.
			case "pauseNew":
				_pauseMainMenu = false;
				GameInfo.popUpWin = true;
				Destroy(GameObject.Find("Settings"));
				
				if(GameInfo.RaceMode == GameInfo.RaceModes.tour){
					Instantiate(Popups[1]);
				}else{
					Instantiate(Popups[0]);
				}
				break;
			case "pauseMain":
				_pauseMainMenu = true;
				GameInfo.popUpWin = true;
				Destroy(GameObject.Find("Settings"));
				if(GameInfo.RaceMode == GameInfo.RaceModes.tour){
					Instantiate(Popups[1]);
				}else{
					Instantiate(Popups[0]);
				}
				break;
			case "pauseSettings":
				PauseMenu("settings");
				_bgmPlayer.AudioMenuBGPlayer(0);
				// Must run after the settings prefab exists, because GetSettingValue finds its
				// sliders and marks by object name.
				GetSettingValue();
				break;
			case "option":
				if(!GameInfo.showPopup){
					// From the menus this moves the camera to options; during a race it returns to
					// the pause menu and music track 1 instead.
					if(GameInfo.gameState == GameInfo.GameStates.menu){
						ClearMenuObj("all");
						_gameEngine.CameraMenuSwitcher("option",0);
					}else{
						PauseMenu("on");
						_bgmPlayer.AudioMenuBGPlayer(1);
					}
				}
				break;
			case "myFrog":
				ClearMenuObj("all");
				GameObject mfIns = Instantiate(MenuUI[6]) as GameObject;
				// Caches the MyFrog component before MyFrog("myFrog") loads the saved model and
				// skin into it.
				_myFrog = mfIns.GetComponent(typeof(MyFrog)) as MyFrog;
				frogName = GameInfo.myGameData.name;
				
				MyFrog(id);
			
				_gameEngine.CameraMenuSwitcher("myFrog",2);
				break;
			case "settings":
				ClearMenuObj("all");
				Instantiate(MenuUI[8]);
				GetSettingValue();
				break;
			// Each of these ids goes to MyFrog, which tells them apart.
			case "prevFrog":
			case "nextFrog":
			case "selectFrog":
			case "saveFrog":
				MyFrog(id);
				break;
			case "tour":
				TourReady();
				break;
			case "startTour":
				ClearMenuObj("all");
				StartCoroutine(Optimizer(id));
				break;
			case "nextTour":
				TourSwitcher("next");
				break;
			case "prevTour":
				TourSwitcher("prev");
				break;
			case "invitationAccept":
				// Removes the result screen, releases the popup flag, then opens the tournament
				// through the "tour" case.
				ClearMenuObj("RaceResult");
				GameInfo.popUpWin = false;
				MenuSwitcher("tour");
				break;
			case "invitationDecline":
				ClearMenuObj("InvitationCard");
				GameInfo.popUpWin = false;
				break;
			case "tryagainTour":
				// Shows the confirmation; the actual reset happens on "popupTryagainTour", while
				// "tryagainTourFinal" resets without asking.
				GameInfo.popUpWin = true;
				
				Instantiate(Popups[4]);
				break;
			case "tryagainTourFinal":
				TourTryagain();
				break;
			case "tourMainMenu":
				MenuSwitcher("main");
				break;
			case "statsLocal":
				if(!GameInfo.showPopup){
					ClearMenuObj("all");
					Instantiate(MenuUI[9]);
				}
				break;
			case "statsWorld":
				ClearMenuObj("all");
				Instantiate(MenuUI[10]);
				break;
			//--------//
			// Option //
			//--------//
			case "dPadLeft":
				// Indices 0 and 1 place the d-pad mark; 2 and 3 are the reset yes/no choices
				// handled in RepositionMark.
				RepositionMark(0);
				break;
			case "dPadRight":
				RepositionMark(1);
				break;
			case "resetYes":
				RepositionMark(2);
				break;
			case "resetNo":
				RepositionMark(3);
				break;
			case "SettingSave":
				if(!GameInfo.showPopup){
					Debug.Log(GameInfo.popUpWin);
					// Raising showPopup blocks the guarded cases until popupSettingsYes or
					// popupSettingsNo lowers it.
					GameInfo.showPopup = true;
				
					Instantiate(Popups[2]);
				}
				break;
			case "AudioOnOff":
				(GameObject.Find("AudioOn").GetComponent(typeof(AudioOnOffControl)) as AudioOnOffControl).AudioOnOff();
				break;
			//----------------//
			// HackData & Popup //
			//----------------//
			case "HackData": 
				// Writes 12 into the unlock and current tour fields and saves at once.
				GameInfo.myGameData.unLockTrack = 12;
				GameInfo.myGameData.unLockTour = 12;
				GameInfo.myGameData.currentTour = 12;
				PlayerPrefsX.SetMyGameData();
				break;
			case "clearData":
				// The same clear-then-GetMyGameData pair is used by the popupResetData
				// confirmation.
				PlayerPrefsX.ClearAllData();
				PlayerPrefsX.GetMyGameData();
				break;
			case "resetData":
				GameInfo.popUpWin = true;
				Instantiate(Popups[3]);
				break;
			//----------------//
			// Popup YES & NO //
			//----------------//
			case "popupNew":
				// Every popup answer goes through PopUp, which first removes all popup clones.
				StartCoroutine(PopUp(id));
				break;
			case "popupNo":
				StartCoroutine(PopUp(id));
				break;
			case "popupSettingsYes":
				// showPopup is lowered before the coroutine so the guarded menu cases work again
				// at once.
				GameInfo.showPopup = false;
				StartCoroutine(PopUp(id));
				break;
			case "popupSettingsNo":
				GameInfo.showPopup = false;
				StartCoroutine(PopUp(id));
				break;
			case "popupResetData":
				StartCoroutine(PopUp(id));
				break;
			case "popupTryagainTour":
				// Confirming the tour retry closes the popup, resets the tournament through
				// TourTryagain and removes the popup clone.
				GameInfo.popUpWin = false;
				TourTryagain();
				ClearMenuObj("popup");
				break;
			case "popupTryagainTourCancel":
				GameInfo.popUpWin = false;
				ClearMenuObj("popup");
				break;
			//------//
			// Help //
			//------//
			case "help":
				if(!GameInfo.showPopup){
					ClearMenuObj("all");
					Instantiate(MenuUI[16]);
				}
				break;
			case "tutorial":
				ClearMenuObj("all");
				_bgmPlayer.AudioMenuBGPlayer(1);
				// The music is switched before loading; InitTutorial runs once Optimizer finishes.
				StartCoroutine(Optimizer(id));
				break;
			case "magicItems":
				ClearMenuObj("all");
				Instantiate(MenuUI[17]);
				break;
			case "rules":
				ClearMenuObj("all");
				GameObject rIns = Instantiate(MenuUI[18]) as GameObject;
				// Rules and origami share _subNavi, so the Next/Prev ids act on whichever screen
				// opened last.
				_subNavi = rIns.GetComponent(typeof(SubNavi)) as SubNavi;
				_subNavi.RulesSwitcher("start");
				break;
			case "rulesNext":
				_subNavi.RulesSwitcher("next");
				break;
			case "rulesPrev":
				_subNavi.RulesSwitcher("prev");
				break;
			case "origami":
				ClearMenuObj("all");
				GameObject oIns = Instantiate(MenuUI[19]) as GameObject;
				_subNavi = oIns.GetComponent(typeof(SubNavi)) as SubNavi;
				_subNavi.RulesSwitcher("start");
				break;
			case "origamiNext":
				_subNavi.RulesSwitcher("next");
				break;
			case "origamiPrev":
				_subNavi.RulesSwitcher("prev");
				break;
			//-------------//
			//-- MultiPlayer //
			//-------------//
			case "multiPlayer":
				ClearMenuObj("all");
				// Hands control to MultiPlayerController on this same GameObject.
				MultiPlayerController _mulController = GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
				_mulController.MenuSwitcher("main");
				break;
			case "multiPlayer_backToLobby":
					// When leaving an active game, marks the local player, indexed by
					// GameInfo.playerId, as out of the game and resets the state before the scene
					// is cleared.
					if(GameInfo.gameState != GameInfo.GameStates.menu){
						GameInfo.gamePlayers[GameInfo.playerId].inGame = false;
						GameInfo.gameState = GameInfo.GameStates.menu;
					}
					
					_gameEngine.ClearGame();
					ClearMenuObj("all");
					
					_gameEngine.CameraMenuSwitcher("backToLobbyInGame",0);
				break;
			
			case "blueTooth_backToMain":
			
				Debug.Log("blueTooth_backToMain -------------- GameInfo.playerId = "+GameInfo.playerId+" , "+GameInfo.gameState);
					if(GameInfo.gameState != GameInfo.GameStates.menu){
						GameInfo.gamePlayers[GameInfo.playerId].inGame = false;
						GameInfo.gameState = GameInfo.GameStates.menu;
					}
					
					_gameEngine.ClearGame();
					ClearMenuObj("all");
					
					// Same teardown as multiPlayer_backToLobby; only the camera target differs.
					_gameEngine.CameraMenuSwitcher("backToMultiplayerMain",0);
				break;
			
		}
	}
	
	
	//-----------//
	// tutorial data //
	//-----------//
	public void TutorialSwitcher(string id){
		// Tutorial input is ignored while either pause menu clone exists. _tutorial must already
		// be set by InitTutorial.
		if(!GameObject.Find("PauseMenu_2(Clone)") && !GameObject.Find("PauseMenu_3(Clone)")){
			switch(id){
				case "Dpad":
				case "Tilt":
				case "GetItem":
					// These three steps only remove their tutorial overlay.
					_tutorial.ClearTutorialObj(id);
					break;
				case "ClickItem":
					// Removes the overlay, recolours the Icon_Net(Clone) texture and reports the
					// icon to the ItemController on the object tagged Player.
					_tutorial.ClearTutorialObj(id);
					
					(GameObject.Find("Icon_Net(Clone)").GetComponent(typeof(GUITexture)) as GUITexture).color = new Color(0.35f, 0.2f, 0.2f, 0.5f); 
					(GameObject.FindWithTag("Player").GetComponent(typeof(ItemController)) as ItemController).ItemStatusManage("Icon_Net(Clone)","ItemIcon1");
					break;
				case "UseItem":
					_tutorial.ClearTutorialObj(id);
					Debug.Log("UseItem");
					(GameObject.FindWithTag("Frog").GetComponent(typeof(ItemController)) as ItemController).ItemApply("Net1");
					break;
				case "tutorialRace":
					_tutorial.ClearTutorialObj("GoodJob");
					break;
				case "tutorialMainMenu":
					_tutorial.ClearTutorialObj("GoodJob");
					MenuSwitcher("main");
					break;
			}
		}
	}
	
	
	/// <summary>
	/// Tutorial always uses track 1; the game UI is installed before the tutorial prefab is created
	/// and started.
	/// </summary>
	public void InitTutorial(){
		GameInfo.RaceMode = GameInfo.RaceModes.tutorial;
		
		_currentTrack = 1;
		_gameEngine.InstallGameUIStuffs();
		
		GameObject tutorialIns = Instantiate(_gameEngine.tutorial) as GameObject;
		_tutorial = tutorialIns.GetComponent(typeof(Tutorial)) as Tutorial;
		_tutorial.InitTutorial();	
	}
	
	//----------------//
	// Invitation Card //
	//----------------//
	IEnumerator InvitationCard(){
		// Raises the new-tour flag only while fewer than 12 tours are unlocked, and saves before
		// the delay. WaitForSeconds runs on scaled time, so a paused game holds the card back.
		if(GameInfo.myGameData.unLockTour<12){
			GameInfo.myGameData.newTour = 1;
		}
		PlayerPrefsX.SetMyGameData();
		
		yield return new WaitForSeconds(2.0f);
		GameInfo.popUpWin = true;
		Instantiate(MenuUI[7]);
		
		_effectSounds.AudioPlayer("effect",9);
		
		// Updates currentTour in memory only; nothing here saves it after the card appears.
		GameInfo.myGameData.currentTour = GameInfo.trackId;
	}
	
	//---------------//
	// Clear obj //
	//---------------//
	private void ClearMenuObj(string obj){
		// "all" also clears tournament objects and tagged effects. For each prefab it destroys a
		// clone found by name, or else deactivates the prefab object itself when it is active.
		// "popup" does the same for Popups.
		if(obj == "all"){
			TourClearGarbageObj();
			
			ClearMainAni();
			
			for(var i=0;i<MenuUI.Length;i++){
				var objName = MenuUI[i].name;
				if( GameObject.Find(objName+"(Clone)") ){
					Destroy(GameObject.Find(objName+"(Clone)"));
				}else{
					if(MenuUI[i].active){
						MenuUI[i].SetActiveRecursively(false);
					}
					
				}
			}
		}else if(obj == "popup"){
			for(var i=0;i<Popups.Length;i++){
				var objName = Popups[i].name;
				if( GameObject.Find(objName+"(Clone)") ){
					Destroy(GameObject.Find(objName+"(Clone)"));
				}else{
					if(Popups[i].active){
						Popups[i].SetActiveRecursively(false);
					}
					
				}
			}
		}else{
			// Any other string is taken as a prefab name, and one clone with that name is
			// destroyed.
			if( GameObject.Find(obj+"(Clone)") ){
				Destroy(GameObject.Find(obj+"(Clone)"));
			}
		}
	}
	
	//----------------//
	// Race Mode Menu //
	//----------------//
	private void RaceMenu(){
		// When the preview track is removed, the floor returns to its default lightmap.
		if(_gameEngine.tempTrack){
			Destroy(_gameEngine.tempTrack);
			if(_gameEngine.Floor){
					_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.floorlightmap);
			}
		}
	}
	//--------------//
	// Track Viewer //
	//--------------//
	private void TrackViewer(string ctl){
		// Moves within 1..Tracks.Length; with 5 tracks, "next" at 5 stays at 5 and "prev" at 1
		// stays at 1. "current" starts from the saved track. Needs _selectTrack, which the
		// singleRace path sets.
		switch(ctl){
			case "current":
				_currentTrack = GameInfo.myGameData.currentTrack;
				break;
			case "next":
				_currentTrack++;
				if(_currentTrack >_gameEngine.Tracks.Length){
					_currentTrack = _gameEngine.Tracks.Length;
				}
				break;
			case "prev":
				_currentTrack--;
				if(_currentTrack < 1){
					_currentTrack = 1;
				}
				break;
		}
		
		
		//Button +&- visibile & enable
		TrackButtonControl();
		
		//Destory current track under gameEngine.
		if(_gameEngine.tempTrack != null){
			// Clears the previous preview so only one track exists at a time.
			Destroy(_gameEngine.tempTrack);
		}
		
		//Show the track name and map
		_selectTrack.subs[0].gameObject.guiText.text = _currentTrack.ToString()+". "+_gameEngine.Tracks[_currentTrack-1].name;
		_selectTrack.subs[5].gameObject.guiTexture.texture = _selectTrack.mapImg[_currentTrack-1];
		
		// TrackButtonControl has just set subs[1] from the unlock state, so this branch picks the
		// real track for unlocked tracks and the lock sign otherwise; the order of the two calls
		// matters.
		if(_selectTrack.subs[1].active){
			// Version 1 uses the `track` prefab and swaps in its floor lightmap; any other value
			// uses `track2` and leaves the floor as is.
			if(GameInfo.osVersion == 1){ //force 3GS version
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track) as GameObject;
				if(_gameEngine.Floor){
					_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.Tracks[_currentTrack-1].lightmap);
				}
			}else{
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track2) as GameObject;
			}
		
			//Adjust camera FOV every time we chage the tracks
			_cameraControl.FieldOfViewSwitcher(_currentTrack);
			
			//Show the track current record.
			_selectTrack.subs[6].gameObject.guiTexture.texture = _selectTrack.starImg[GameInfo.CheckingTrackRecord(_currentTrack)];
			
		}else{
			// A locked track shows the lock sign with its own lightmap and resets the camera field
			// of view with 0.
			_gameEngine.tempTrack = Instantiate(_gameEngine.lockSign) as GameObject;
			if(_gameEngine.Floor){
				_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.lockSignlightmap);
			}
			
			//Adjust camera FOV back to default status - Lock.
			_cameraControl.FieldOfViewSwitcher(0);
		}
		
	}
	//-------------------------//
	// Control the track button//
	//-------------------------//
	private void TrackButtonControl(){
		// default menu for all the tracks
		_selectTrack.subs[0].active = true;
		// subs[0], [2] and [5] are always shown; [1] and [6] follow the unlock state. With
		// unLockTrack 2 and _currentTrack 3, both are hidden.
		_selectTrack.subs[2].active = true;
		_selectTrack.subs[5].active = true;
		
		//unlock or lock track
		if(GameInfo.myGameData.unLockTrack >= _currentTrack){
			_selectTrack.subs[1].active = true;
			_selectTrack.subs[6].active = true;
			
		}else if(GameInfo.myGameData.unLockTrack < _currentTrack){
			_selectTrack.subs[1].active = false;
			_selectTrack.subs[6].active = false;
		}
		
		//+ & - control
		_selectTrack.subs[3].active = true;
		_selectTrack.subs[4].active = true;
		if(_currentTrack == 1){
			_selectTrack.subs[4].active = false;
		}
		if(_currentTrack == _gameEngine.Tracks.Length){
			_selectTrack.subs[3].active = false;
		}
	}
	//--------------//
	// Slecting Track //
	//--------------//
	private void SelectingTrack(){
		// Centres the camera, then shows the saved track.
		_gameEngine.CameraFollwer("center");
		TrackViewer("current");
	}
	//-----------------//
	// Start Single Race //
	//-----------------//
	private void StartSingleRace(){
		GameInfo.RaceMode = GameInfo.RaceModes.race;
	}
	
	/// <summary>
	/// Clears the game and rebuilds the track from the saved currentTrack, choosing the prefab by
	/// osVersion, then reopens the start prefab MenuUI[3].
	/// </summary>
	private void RaceStartNextTrack(){
		StartSingleRace();
		_gameEngine.ClearGame();
		_currentTrack = GameInfo.myGameData.currentTrack;
		if(GameInfo.osVersion == 1){ //force 3GS version
			_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track) as GameObject;
			if(_gameEngine.Floor){
					_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.Tracks[_currentTrack-1].lightmap);
			}
		}else{
			_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track2) as GameObject;
		}
		
		PreViewTrack();
		Instantiate(MenuUI[3]);
	}
	//---------------------//
	// Preview Track //
	//---------------------//
	private void PreViewTrack(){
		// Creates the waypoints object for _currentTrack and sets the camera to follow the track.
		_gameEngine.tempTrackWaypoints = Instantiate(_gameEngine.Tracks[_currentTrack-1].waypoints) as GameObject;
		_gameEngine.CameraFollwer("track");
		
	}
	
	
	//-----------//
	// My Frog //
	//-----------//
	private void MyFrog(string id){
		// "myFrog" loads the saved model and skin; next/prev step the model, which wraps so 2 -> 3
		// becomes 0 and 0 -> -1 becomes 2. The skin index is kept across model changes.
		switch(id){
			case "myFrog":
				_frogModel = GameInfo.myGameData.model;
				_frogSkin = GameInfo.myGameData.skin;
				break;
			case "nextFrog":
				_frogModel++;
				break;
			case "prevFrog":
				_frogModel--;
				break;
		}
		
		if(_frogModel > 2){
			_frogModel = 0;
		}else if(_frogModel < 0){
			_frogModel = 2;
		}
		
		// For every id except saveFrog, all three frogs are hidden, and the coroutine then shows
		// the chosen one once its skin is loaded.
		if(id != "saveFrog"){
			_myFrog.frogs[0].SetActiveRecursively(false);
			_myFrog.frogs[1].SetActiveRecursively(false);
			_myFrog.frogs[2].SetActiveRecursively(false);
			
			//swicth frogSkin to current model
			
			StartCoroutine(Optimizer_FrogSkin("MyFrog"));
			
		}else{
			// Saves the name, model and skin together and returns to the option screen.
			PlayerPrefsX.SetMyFrog(frogName, _frogModel, _frogSkin);
			MenuSwitcher("option");
			
		}
	}
	
	public void SkinSwitcher(string id){
		// Ids are one-based text, so "1" selects skin 0; int.Parse throws on text that is not a
		// number.
		_frogSkin = int.Parse(id)-1;
		StartCoroutine(Optimizer_FrogSkin("SkinSwitcher"));
	}
	//------------//
	// Tournament //
	//------------//
	//ready to go tour
	private void TourReady(){
		// Clears the new-tour flag, then clears the scene and moves the camera to the tournament
		// screen.
		if(GameInfo.myGameData.newTour>0){
			GameInfo.myGameData.newTour = 0;
			PlayerPrefsX.SetMyGameData();
		}
		
		_gameEngine.ClearGame();
		ClearMenuObj("all");
		_gameEngine.CameraMenuSwitcher("tourMain",0);
	}
	//start tournament
	private void TourStart(){
		// Tour mode must be set before the track is built; _currentTrack comes from TourSwitcher.
		GameInfo.RaceMode = GameInfo.RaceModes.tour;
		
		//Hide all menu
		TourClearGarbageObj();

		if(GameInfo.osVersion == 1){ // for iOS force 3GS version
			_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track) as GameObject;
			if(_gameEngine.Floor){
				_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.Tracks[_currentTrack-1].lightmap);
				
			}
		}else{
			_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[_currentTrack-1].track2) as GameObject;
		}
		
	}
	//Tournament Switcher
	public void TourMain(){
		
		// Without an unlocked tour it hides the chart and shows subs[0]. Otherwise it loads or
		// creates the bracket and picks a panel: round 0 shows a new tour, result 0 a failure,
		// round 3 the winner, and anything else the current round.
		GameObject ins = Instantiate(MenuUI[15]) as GameObject;
		_tour = ins.GetComponent(typeof(Tournament)) as Tournament;
		
		if(GameInfo.myGameData.unLockTour == 0){
			_tour.chart.SetActiveRecursively(false);
			Instantiate(_tour.subs[0]);
		}else{
			TourLoadData();
			//New Tournament
			if(GameInfo.myGameData.tourRound == 0){
				Instantiate(_tour.subs[1]);
			//Current Tournament
			}else{
				//Failed
				if(GameInfo.myGameData.tourResult == 0){
					Instantiate(_tour.subs[3]);
					_effectSounds.AudioPlayer("effect",10);
				//Final Winner
				}else if(GameInfo.myGameData.tourRound == 3){
					// The winner case plays fireworks and a sound, records result 2 and raises the
					// per-track record for GameInfo.trackId.
					_gameEngine.ShootFireWork(5);
					_effectSounds.AudioPlayer("effect",8);
					GameInfo.myGameData.tourResult = 2;
					SetTourRecord(GameInfo.trackId);
					Instantiate(_tour.subs[4]);
				//Current round
				}else{
					Instantiate(_tour.subs[2]);
				}
				
			}
			
			// Both need the tour data loaded above; TourArrangePlayers reads tourData entries by
			// fixed positions.
			TourSwitcher("current");
			TourArrangePlayers();
			
			
			//Start tournament & ready to go
			if(GameInfo.myGameData.tourRound > 0){
				
				// Once shown, a finished tour (round 3) or a failed one deletes the saved bracket
				// and resets round and result to 0, so the next visit starts a new tournament.
				if(GameInfo.myGameData.tourRound == 3){
					PlayerPrefsX.DelTourData();
					//Early quit and mark failed
					GameInfo.myGameData.tourResult = 0;
					GameInfo.myGameData.tourRound = 0;
					PlayerPrefsX.SetMyGameData();
					
				}else {
					if(GameInfo.myGameData.tourResult == 0){//quite & backtolobby 
						PlayerPrefsX.DelTourData();
						//Early quit and mark failed
						GameInfo.myGameData.tourResult = 0;
						GameInfo.myGameData.tourRound = 0;
						PlayerPrefsX.SetMyGameData();
					}	
				} 
				
			}
		}
	}
	//----------------//
	// Tournament Switcher //
	//----------------//
	private void TourSwitcher(string ctl){
		// "current" falls back to the highest unlocked tour when none is stored. The labels, mini
		// map, trophy (by difficulty) and star record are then refreshed for _currentTrack.
		switch(ctl){
			case "current":
				if(GameInfo.myGameData.currentTour == 0){
					GameInfo.myGameData.currentTour = GameInfo.myGameData.unLockTour;
				}
				_currentTrack = GameInfo.myGameData.currentTour;
				break;
			case "next":
				_currentTrack++;
				if(_currentTrack > _gameEngine.Tracks.Length){
					_currentTrack = _gameEngine.Tracks.Length;
				}
				break;
			case "prev":
				_currentTrack--;
				if(_currentTrack < 1){
					_currentTrack = 1;
				}
				break;
		}
		
		_tour.tourName.guiText.text = _currentTrack.ToString()+". "+_gameEngine.Tracks[_currentTrack-1].name+" Cup";
		_tour.miniMap.texture = _tour.mapImg[_currentTrack-1];
		_tour.trophy.texture = _tour.TrophyImg[GameInfo.myGameData.Difficulty];
		_tour.trackRecord.texture = _tour.starImg[GameInfo.CheckingTourRecord(_currentTrack)];
		
		
		
		//+ or - control
		if( GameObject.Find(_tour.subs[1].name+"(Clone)") ){
			var tourNext = GameObject.Find("TourNext");
			var tourPrev = GameObject.Find("TourPrev");
			
			if(_currentTrack < GameInfo.myGameData.unLockTour){
				(tourNext.guiTexture).enabled = true;
				((tourNext.GetComponent(typeof(TouchEvent)) as TouchEvent).enabled) = true;
			}else{
				(tourNext.guiTexture).enabled = false;
				((tourNext.GetComponent(typeof(TouchEvent)) as TouchEvent).enabled) = false;
			}
			
			if(_currentTrack > 1){
				(tourPrev.guiTexture).enabled = true;
				((tourPrev.GetComponent(typeof(TouchEvent)) as TouchEvent).enabled) = true;
			}else{
				(tourPrev.guiTexture).enabled = false;
				((tourPrev.GetComponent(typeof(TouchEvent)) as TouchEvent).enabled) = false;
			}
		}

	}
	
	//--------------//
	// Tournament Data //
	//--------------//
	private void TourClearData(){
		// Stops at the first null entry, so entries after a gap stay as they are.
		for(var i=0;i<GameInfo.tourData.Length;i++){
			if(GameInfo.tourData[i] == null){
				break;
			}
			GameInfo.tourData[i].name = string.Empty; // frog name for tournament sheet array
			GameInfo.tourData[i].rule = 0;
			GameInfo.tourData[i].result = 0;
		}
	}
	
	/// <summary>
	/// Acts only while the tournament clone exists: it destroys each subs clone, the tournament,
	/// and the collected failed marks. _tour becomes null, so TourMain must run again before
	/// TourSwitcher or TourArrangePlayers.
	/// </summary>
	private void TourClearGarbageObj(){
		
		if( GameObject.Find("Tournament(Clone)") ){
			if(_tour){
				for(var i=0;i<_tour.subs.Length;i++){
					var objName = _tour.subs[i].name;
					if( GameObject.Find(objName+"(Clone)") ){
						Destroy(GameObject.Find(objName+"(Clone)"));
					}
				}
			}
			
			Destroy(GameObject.Find("Tournament(Clone)"));
			
			_tour = null;
			
			for(var i=0;i<_garbageColler.Count;i++){
				Destroy(_garbageColler[i] as GameObject);
			}
			_garbageColler.Clear();
		}
		
		
	}
	
	//-----------------//
	// tournament fail //
	//-----------------//
	private void TourTryagain(){

		//Early quit & mark failed
		PlayerPrefsX.DelTourData();
		// After the saved bracket is deleted, round and result go to 0 and the in-memory names are
		// blanked, so TourMain treats the next visit as a new tournament.
		GameInfo.myGameData.tourResult = 0;
		GameInfo.myGameData.tourRound = 0;
		PlayerPrefsX.SetMyGameData();
		TourClearData();
		
		TourClearGarbageObj();
		_gameEngine.CameraMenuSwitcher("tourMain",0);
	}
	//--------------//
	// Load Tournament //
	//--------------//
	private void TourLoadData(){
		//create new tournament data if none could be loaded
		if(!PlayerPrefsX.GetTourData()){
			// A new bracket is generated only when PlayerPrefsX.GetTourData returns false.
			TourCreateData();
		}
	}
	
	//----------------//
	// Create Tournament //
	//----------------//
	private void TourCreateData(){
		// Fills the 16 first-round entries with names drawn without repeats, so GameInfo.frogNames
		// needs at least 16 names; one random entry is then replaced by the player's name with
		// rule 1.
		_frogNames.Clear();
		for(var i=0;i<GameInfo.frogNames.Count;i++){
			_frogNames.Add(GameInfo.frogNames[i]);
		}
		//16 storages
		//	/|\ /|\ /|\ /|\
		// 4   5   6   7  for 1st
		//  \ /     \ /
		//   |       | for 2nd
		//    \     /
		//      \ /    for 3rd
		//       |
		//       |      for 4th
		var playersNum = 16;
		for(var id=0;id<playersNum;id++){
			GameInfo.tourData[id] = new GameInfo.tour_lane();
			GameInfo.tourData[id].name = GetFrogName();
			GameInfo.tourData[id].rule = 0;
			GameInfo.tourData[id].result = 0;
		}
		// The integer Random.Range excludes its maximum, so the player's slot is 0..15.
		var storage = UnityEngine.Random.Range(0,playersNum);
		GameInfo.tourData[storage].name = GameInfo.myGameData.name;
		GameInfo.tourData[storage].rule = 1;
		GameInfo.tourData[storage].result = 0;
	}
	//-------------------//
	// Tournament Arrange Players //
	//-------------------//
	private void TourArrangePlayers(){
		// GetComponentsInChildren includes the root Transform at index 0, so each loop starts at 1
		// and the rows map to tourData[0..]. Rule 1 marks the player in yellow.
		var start=0;
		
		start = 0;
		var round1 = Instantiate(_tour.subs[5]) as GameObject;
		var r1=round1.GetComponentsInChildren(typeof(Transform));
		var rateX = Screen.width/480f;
		var rateY = Screen.height/320f;
		
		for(var i=1;i<r1.Length;i++){
			GUIText obj = r1[i].guiText;
			obj.text = GameInfo.CheckingLongName(GameInfo.tourData[start].name);
			if(GameInfo.tourData[start].rule == 1){
				obj.material.color = Color.yellow;
			}else{
				obj.material.color = Color.white;
			}
			
			// After round 1, entries with result 0 get a failed mark, jittered a little at random.
			// The first 8 rows are shifted left by 20*rateX and the rest right by 360*rateX, which
			// is -40 or +720 pixels at rate 2.
			if(GameInfo.myGameData.tourRound > 0 && GameInfo.tourData[start].result == 0){
				var failedMark = Instantiate(_tour.failedMark) as GameObject;
				var posX = obj.pixelOffset.x + UnityEngine.Random.Range(-5,5);
				var posY = obj.pixelOffset.y+12 + UnityEngine.Random.Range(-2,2);
				if(i < 9){
					posX -= 20*rateX;
				}else{
					posX += 360*rateX;
				}
				failedMark.guiText.pixelOffset = new Vector2(posX,posY);
				_garbageColler.Add(failedMark);
			}
			
			start++;
		}
		
		// 2nd round
		if(GameInfo.myGameData.tourRound > 0){
			// Round-2 rows read tourData from 16, round-3 rows from 24, and the final also
			// searches from 24.
			start = 16;
			var round2 = Instantiate(_tour.subs[6]) as GameObject;
			var r2=round2.GetComponentsInChildren(typeof(Transform));
			rateX = Screen.width/480f;
			rateY = Screen.height/320f;
			for(var i=1;i<r2.Length;i++){
				GUIText obj = r2[i].guiText;
				obj.text = GameInfo.CheckingLongName(GameInfo.tourData[start].name);
				if(GameInfo.tourData[start].rule == 1){
					obj.material.color = Color.yellow;
				}else{
					obj.material.color = Color.white;
				}
				
				if(GameInfo.myGameData.tourRound > 1 && GameInfo.tourData[start].result == 0){
					var failedMark = Instantiate(_tour.failedMark) as GameObject;
					var posX = obj.pixelOffset.x + UnityEngine.Random.Range(-5,5);
					var posY = obj.pixelOffset.y+12 + UnityEngine.Random.Range(-2,2);
					if(i < 5){
						posX -= 20*rateX;
					}else{
						posX += 360*rateX;
					}
					failedMark.guiText.pixelOffset = new Vector2(posX,posY);
					_garbageColler.Add(failedMark);
				}
				
				start++;
			}
		}
		//3rd round
		if(GameInfo.myGameData.tourRound > 1){
			start = 24;
			var round3 = Instantiate(_tour.subs[7]) as GameObject;
			var r3=round3.GetComponentsInChildren(typeof(Transform));
			for(var i=1;i<r3.Length;i++){
				GUIText obj = r3[i].guiText;
				obj.text = GameInfo.CheckingLongName(GameInfo.tourData[start].name);
				if(GameInfo.tourData[start].rule == 1){
					obj.material.color = Color.yellow;
				}else{
					obj.material.color = Color.white;
				}
				start++;
			}
		}
		//final
		if(GameInfo.myGameData.tourRound > 2){
			start = 24;
			var roundF = Instantiate(_tour.subs[8]) as GameObject;
			var rF=roundF.GetComponentsInChildren(typeof(Transform));
			for(var i=1;i<rF.Length;i++){
				GUIText obj = rF[i].guiText;
				string sequence = string.Empty;
				// Row i of the final shows the first entry from 24 onward whose result equals i,
				// prefixed with its place text, so results 1..4 order the podium.
				switch(i){
					case 1:
						sequence = "1st ";
						break;
					case 2:
						sequence = "2nd ";
						break;
					case 3:
						sequence = "3rd ";
						break;
					case 4:
						sequence = "4th ";
						break;
				}
				
				for(var j=start;j<GameInfo.tourData.Length;j++){
					if(i == GameInfo.tourData[j].result){
						obj.text = sequence+GameInfo.CheckingLongName(GameInfo.tourData[j].name);
						if(GameInfo.tourData[j].rule == 1){
							obj.material.color = Color.yellow;
						}else{
							obj.material.color = Color.white;
						}
						break;
					}
				}
			}
		}
		
		
	}
	
	//---------------------//
	// Randomize Frog Name //
	//---------------------//
	private string GetFrogName(){
		// Draws up to 100 times to avoid the player's own name; if every draw hits it, that name
		// is returned. The drawn entry is always removed from the pool.
		var names = string.Empty;
		var randomN = 0;
		for(var i=0;i<100;i++){
			randomN = UnityEngine.Random.Range(0,_frogNames.Count);
			names = _frogNames[randomN].ToString();
			if(names != GameInfo.myGameData.name){
				break;
			}
		}
		
		_frogNames.RemoveAt(randomN);

		return names;
		
	}
	
	
	//----------//
	// Race Start //
	//----------//
	private void RaceStart(){
		
		// Tour mode saves currentTour and deletes the saved bracket before the race; race mode
		// saves currentTrack. Tutorial saves neither.
		GameInfo.trackId = _currentTrack;
		
		if(GameInfo.RaceMode == GameInfo.RaceModes.tour){
			GameInfo.myGameData.currentTour = GameInfo.trackId;
			PlayerPrefsX.SetMyGameData();
			PlayerPrefsX.DelTourData();
		}else if(GameInfo.RaceMode == GameInfo.RaceModes.race){
			GameInfo.myGameData.currentTrack = GameInfo.trackId;
			PlayerPrefsX.SetMyGameData();
		}
		
		_gameEngine.InstallGameUIStuffs();
	}
	//-----------//
	// RaceEnd //
	//-----------//
	private void TryAgain(){
		// Multiplayer goes back to the game room instead of reinstalling the race UI.
		_gameEngine.ClearGame();
		
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer){
			BackToMultiPlayer("gameRoom");
		}else{
			_gameEngine.InstallGameUIStuffs();
		}
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so this waits longer while timeScale is 0.
	/// </summary>
	IEnumerator DelayMenuAudio(){
		yield return new WaitForSeconds(1.0f);
		_bgmPlayer.AudioMenuBGPlayer(0);
	}
	
	//----------------//
	// Reposition Control Mark //
	//----------------// 
	private void RepositionMark(int idx){
		// Ignored while a popup is shown. 0 and 1 move the d-pad mark and set _dPadValue; 2 resets
		// to defaults; 3 reloads the saved values. Positions come from the 480x320 layout scaled
		// by the rates.
		if(!GameInfo.showPopup){
			switch(idx){
				case 0:
					_dPadValue = false;
					(GameObject.Find("dpad_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(275f*_rateX,115f*_rateY,25f*_rateX,25f*_rateY);
					break;
				case 1:
					_dPadValue = true;
					(GameObject.Find("dpad_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(374f*_rateX,115f*_rateY,25f*_rateX,25f*_rateY);
					break;
				case 2:
					ResetOptionValue();
					(GameObject.Find("reset_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(271f*_rateX,64f*_rateY,25f*_rateX,25f*_rateY);
					break;
				case 3:
					GetSettingValue();
					(GameObject.Find("reset_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(358f*_rateX,64f*_rateY,25f*_rateX,25f*_rateY);
					break;
			}
		}
	}
	// reset to default setting
	private void ResetOptionValue(){
		(GameObject.Find("Sound_BG").transform.GetChild(0).gameObject.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		(GameObject.Find("Sound_FX").transform.GetChild(0).gameObject.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		(GameObject.Find("Tilt").transform.GetChild(0).gameObject.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		// Slider step 5 matches these values under GetSettingValue's mapping: 0.5 volume and -20
		// tilt; RepositionMark(0) then puts the d-pad on the left.
		_bgValue = 0.5f; _fxValue = 0.5f; _tiltValue = -20f;
		RepositionMark(0);
	}
	//--------------------//
	// Save Option Slider Value //
	//-------------------// 
	public void SaveSliderValue(string str, float val){
		// Sliders report their values here; the values stay staged until SaveOptionInfo, and an
		// unknown key is ignored.
		switch(str){
			case "BG":
				_bgValue = val;
				break;
			case "FX":
				_fxValue = val;
				break;
			case "Tilt":
				_tiltValue = val;
				break;
		}
	}
	/// <summary>
	/// Copies the staged values into GameInfo, persists them and reopens the option screen.
	/// </summary>
	private void SaveOptionInfo(){
		if(!_dPadValue){
			GameInfo.dPad = 0; //left
		}else{
			GameInfo.dPad = 1; //right
		}
		
		GameInfo.fxVolume = _fxValue; // fx volume range is "0~1";
		GameInfo.bgmVolume = _bgValue; // bgm volume range is "0~1";
		GameInfo.tiltValue = _tiltValue;
		
		PlayerPrefsX.SetMyGameData();
		MenuSwitcher("option");
	}
	
	//----------------//
	// Recieve Setting Value //
	//----------------//
	private void GetSettingValue(){
		// Loads the saved values into the staged fields, then places the marks and sliders. The
		// settings objects must already exist, since they are found by name.
		_bgValue = GameInfo.myGameData.bgmVolume; _fxValue = GameInfo.myGameData.fxVolume; _tiltValue = GameInfo.myGameData.tiltValue; _dPadValue = GameInfo.myGameData.dPad == 1;
		//control dpad position
		if(GameInfo.myGameData.dPad == 0){
			(GameObject.Find("dpad_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(275f*_rateX,115f*_rateY,25f*_rateX,25f*_rateY);
		}else if(GameInfo.myGameData.dPad == 1){
			(GameObject.Find("dpad_mark").GetComponent(typeof(GUITexture)) as GUITexture).guiTexture.pixelInset = new Rect(374f*_rateX,115f*_rateY,25f*_rateX,25f*_rateY);
		}
		
		//slider value
		if(GameInfo.myGameData.bgmVolume == 0f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(0f);
		}else if(GameInfo.myGameData.bgmVolume == 0.1f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(1f);
		}else if(GameInfo.myGameData.bgmVolume == 0.2f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(2f);
		}else if(GameInfo.myGameData.bgmVolume == 0.3f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(3f);
		}else if(GameInfo.myGameData.bgmVolume == 0.4f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(4f);
		}else if(GameInfo.myGameData.bgmVolume == 0.5f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		}else if(GameInfo.myGameData.bgmVolume == 0.6f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(6f);
		}else if(GameInfo.myGameData.bgmVolume == 0.7f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(7f);
		}else if(GameInfo.myGameData.bgmVolume == 0.8f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(8f);
		}else if(GameInfo.myGameData.bgmVolume == 0.9f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(9f);
		}else if(GameInfo.myGameData.bgmVolume == 1f){
			(GameObject.Find("BG_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(10f);
		}
		
		
		// Volume maps tenth for tenth to slider steps, so 0.3 gives step 3. The comparison is
		// exact float equality, and a value matching no tenth leaves the slider where it is.
		if(GameInfo.myGameData.fxVolume == 0f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(0f);
		}else if(GameInfo.myGameData.fxVolume == 0.1f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(1f);
		}else if(GameInfo.myGameData.fxVolume == 0.2f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(2f);
		}else if(GameInfo.myGameData.fxVolume == 0.3f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(3f);
		}else if(GameInfo.myGameData.fxVolume == 0.4f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(4f);
		}else if(GameInfo.myGameData.fxVolume == 0.5f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		}else if(GameInfo.myGameData.fxVolume == 0.6f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(6f);
		}else if(GameInfo.myGameData.fxVolume == 0.7f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(7f);
		}else if(GameInfo.myGameData.fxVolume == 0.8f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(8f);
		}else if(GameInfo.myGameData.fxVolume == 0.9f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(9f);
		}else if(GameInfo.myGameData.fxVolume == 1f){
			(GameObject.Find("FX_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(10f);
		}
		
		
		// Tilt -15..-25 maps to steps 0..10, so -20 gives step 5.
		if(GameInfo.myGameData.tiltValue == -15f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(0f);
		}else if(GameInfo.myGameData.tiltValue == -16f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(1f);
		}else if(GameInfo.myGameData.tiltValue == -17){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(2f);
		}else if(GameInfo.myGameData.tiltValue == -18){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(3f);
		}else if(GameInfo.myGameData.tiltValue == -19){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(4f);
		}else if(GameInfo.myGameData.tiltValue == -20){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(5f);
		}else if(GameInfo.myGameData.tiltValue == -21f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(6f);
		}else if(GameInfo.myGameData.tiltValue == -22f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(7f);
		}else if(GameInfo.myGameData.tiltValue == -23f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(8f);
		}else if(GameInfo.myGameData.tiltValue == -24f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(9f);
		}else if(GameInfo.myGameData.tiltValue == -25f){
			(GameObject.Find("Tilt_slider").GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue(10f);
		}
	}
	
	
	//-------------------//
	// Unlock Track & Tour//
	//-------------------//
	public bool CheckingUnlockTrack(){
		// Unlocks the next track only when the finished track is the highest unlocked one and more
		// tracks remain. With unLockTrack 3, trackId 3 and 12 tracks, unLockTrack and currentTrack
		// become 4 and MenuUI[23] is shown; otherwise MenuUI[24] is shown.
		bool check;
		
		if(GameInfo.myGameData.unLockTrack < GameInfo.totalTracks && 
						GameInfo.myGameData.unLockTrack == GameInfo.trackId){
			GameInfo.myGameData.unLockTrack++;
			GameInfo.myGameData.newTrack = 1;
			
			GameInfo.myGameData.currentTrack = GameInfo.myGameData.unLockTrack;
			
			PlayerPrefsX.SetMyGameData();
			Instantiate(MenuUI[23]);
			check = true;
		}else{
			Instantiate(MenuUI[24]);
			check = false;
		}
		
		return check;
	}
	/// <summary>
	/// Returns true whenever the raced track is beyond the unlocked tours, even without enough
	/// points. A tour is unlocked only when points reach levelPoint; points then go to 0 and the
	/// invitation card follows.
	/// </summary>
	public bool CheckingUnlockTour(){
		
		bool check;
		if(GameInfo.myGameData.unLockTour < GameInfo.trackId){
			if(GameInfo.myGameData.point >= GameInfo.levelPoint){
				GameInfo.myGameData.unLockTour++;
				GameInfo.myGameData.point = 0;
				PlayerPrefsX.SetMyGameData();
				
				StartCoroutine(InvitationCard());
			}
			check = true;
		}else{
			check = false;
		}
		
		return check;	
	}
	
	//-------------------//
	// Set Tour Trecord //
	//-------------------//
	private void SetTourRecord(int id){
		// tourRecord is a "|"-separated list with one level per track, and id is one-based. With
		// "0|2|0", id 2 and Difficulty 2, currentMode is 3 and the record becomes "0|3|0". The
		// record only rises.
		var temp = GameInfo.myGameData.tourRecord.Split("|"[0]);
		var current = int.Parse(temp[id-1]);
		var currentMode = GameInfo.myGameData.Difficulty+1;
		
		if(current < currentMode){
			temp[id-1] = currentMode.ToString();
			var result = string.Empty;
			result = temp[0];
			
			for(var i=1;i<temp.Length;i++){
				result = result+"|"+temp[i];
			}
			
			GameInfo.myGameData.tourRecord = result;
			PlayerPrefsX.SetMyGameData();
		}
	}
	
	//-----------------//
	// Clear Main effects //
	//-----------------//
	private void ClearMainAni(){
		// Removes every object tagged MainAniEffects.
		var effects = GameObject.FindGameObjectsWithTag("MainAniEffects");
		foreach(var effect in effects){
			Destroy(effect);
		}
	}
	
	
	//---------//
	// Pause //
	//---------//
	private void PauseMenu(string mode){
		// "on" shows the pause menu and freezes time outside multiplayer, then remembers the game
		// state.
		if(mode == "on"){
			ClearMenuObj("all");
			
			_bgmPlayer.AudioPlayer("pause");
			AudioLoopPause("On");
			
			if(GameInfo.RaceMode != GameInfo.RaceModes.multiPlayer){
				Instantiate(MenuUI[13]);
				
				// With timeScale 0, coroutines waiting on WaitForSeconds stop advancing until
				// unpaused.
				Time.timeScale = 0f;
				
			}else{
				Instantiate(MenuUI[20]);
			}
			
			_previousGameState = GameInfo.gameState;
			GameInfo.gameState = GameInfo.GameStates.pause;
			
		}else if(mode == "off"){
			ClearMenuObj("all");
			
			Instantiate(MenuUI[12]);
			
			// Tutorial keeps the saved state unless it was pause with no RaceStart clone. Other
			// modes resume play unless the countdown clone exists, in which case the earlier state
			// is kept.
			GameInfo.gameState = _previousGameState;
			
			if(GameInfo.RaceMode == GameInfo.RaceModes.tutorial){
				if(GameInfo.gameState == GameInfo.GameStates.pause && !GameObject.Find("RaceStart(Clone)")){
					GameInfo.gameState = GameInfo.GameStates.play;
				}
				
				_bgmPlayer.ReSetVolume();
				_gameEngine.CheckDPadStatus();
				_bgmPlayer.AudioPlayer("continue");
				AudioLoopPause("Off");
				Time.timeScale = 1;
				
				
				
			}else{
				
				if(!GameObject.Find("RaceStart(Clone)")){
					GameInfo.gameState = GameInfo.GameStates.play;
				}else{
					GameInfo.gameState = _previousGameState;
				}
				
				_bgmPlayer.ReSetVolume();
				_gameEngine.CheckDPadStatus();
				_bgmPlayer.AudioPlayer("continue");
				AudioLoopPause("Off");
				Time.timeScale = 1f;
				
			}
			
		}else if(mode == "race"){
			// "race" and "tutorial" rebuild the track of GameInfo.trackId for the menu background
			// and restore normal time.
			_gameEngine.ClearGame();
			if(GameInfo.osVersion == 1){ //force 3Gs
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[GameInfo.trackId-1].track) as GameObject;
				if(_gameEngine.Floor){
					_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.Tracks[GameInfo.trackId-1].lightmap);
				}
			}else{
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[GameInfo.trackId-1].track2) as GameObject;
			}
			
			
			GameInfo.gameState = GameInfo.GameStates.menu;
			Time.timeScale = 1f;
		}else if(mode == "multiplayer"){
			
			_gameEngine.ClearGame();
			
			ClearMenuObj("all");
			GameInfo.gameState = GameInfo.GameStates.menu;
			
		}else if(mode == "tutorial"){
			_gameEngine.ClearGame();
			if(GameInfo.osVersion == 1){ //force 3Gs
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[GameInfo.trackId-1].track) as GameObject;
				if(_gameEngine.Floor){
					_gameEngine.Floor.renderer.material.SetTexture("_LightMap", _gameEngine.Tracks[GameInfo.trackId-1].lightmap);
				}
			}else{
				_gameEngine.tempTrack = Instantiate(_gameEngine.Tracks[GameInfo.trackId-1].track2) as GameObject;
			}
			
			
			GameInfo.gameState = GameInfo.GameStates.menu;
			Time.timeScale = 1f;
		}else if(mode == "tour"){
			ClearMenuObj("all");
			
			_gameEngine.ClearGame();
			Time.timeScale = 1f;
			
			GameInfo.gameState = GameInfo.GameStates.menu;
		}else if(mode == "settings"){
			ClearMenuObj("all");
			// Settings open on top of the second pause menu, which popupSettingsYes removes again.
			Instantiate(MenuUI[14]); //PauseMenu2
			Instantiate(MenuUI[8]); // Settings
		}else if(mode == "main"){
			ClearMenuObj("all");
			_gameEngine.ClearGame();
			GameInfo.gameState = GameInfo.GameStates.menu;
			Time.timeScale = 1f;
		}
	}
	//-----------//
	// Pop Up Msg //
	//-----------//
	IEnumerator PopUp(string mode){
		// All popup clones are removed before any branch acts on the answer.
		ClearMenuObj("popup");
		//-----------//
		// New Game //
		//-----------//
		if(mode == "popupNew"){
			if(GameInfo.RaceMode == GameInfo.RaceModes.tutorial){
				_tutorial.ClearTutorialObj("all");
			}
			
			// Leaving to the main menu marks the local player out of the game when in multiplayer
			// and goes to the lobby.
			if(_pauseMainMenu){
				PauseMenu("main");
				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer){
					GameInfo.gamePlayers[GameInfo.playerId].inGame = false;
					MenuSwitcher("multiPlayer_backToLobby");
				}else{
					MenuSwitcher("main");
				}
				
			}else if(GameInfo.RaceMode == GameInfo.RaceModes.tour){
				PauseMenu("tour");
				// Tour restart reuses the popupTryagainTour case to reset the bracket; tutorial
				// uses the "race" teardown, then starts the tutorial again.
				MenuSwitcher("popupTryagainTour");
			}else if(GameInfo.RaceMode == GameInfo.RaceModes.race){
				PauseMenu("race"); 
				MenuSwitcher("selectTrack");
			}else if(GameInfo.RaceMode == GameInfo.RaceModes.tutorial){
				PauseMenu("race"); 
				MenuSwitcher("tutorial");
			}else if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer){
				PauseMenu("multiplayer"); 
				GameInfo.gamePlayers[GameInfo.playerId].inGame = false;
				_gameEngine.CameraMenuSwitcher("joinRoomAgain",0);
			}
			
			
			
			
			// popUpWin is released half a second later, after time has been restored.
			yield return new WaitForSeconds(0.5f);
			GameInfo.popUpWin = false;
			
			//----------//
			// Cancel //
			//----------//
		}else if(mode == "popupNo"){
			PauseMenu("on");
			GameInfo.popUpWin = false;
			//-------------//
			// Yes Setting //
			//-------------//
		}else if(mode == "popupSettingsYes"){
			// Saving removes the settings pause menu and writes the options; SaveOptionInfo then
			// reopens the option screen.
			Destroy(GameObject.Find("PauseMenu_2(Clone)"));
			
			SaveOptionInfo();
			GameInfo.popUpWin = false;
			//--------------//
			// No Setting //
			//-------------//
		}else if(mode == "popupSettingsNo"){
			GameInfo.popUpWin = false;
		}else if(mode == "popupResetData"){
			
			PlayerPrefsX.ClearAllData();
			PlayerPrefsX.GetMyGameData();
			
			MenuSwitcher("statsLocal");
			GameInfo.popUpWin = false;
		}
		
	}
	public void BackToMultiPlayer(string mode){
		
		// Looks up the controller on the GameEngine's object; any other mode only restarts the
		// menu music.
		MultiPlayerController _mulController = _gameEngine.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		
		if(mode == "gameRoom"){
			_mulController.MenuSwitcher("joinRoomAgain");
		}else if(mode == "backToLobbyInGame"){
			_mulController.MenuSwitcher("backToLobbyInGame");
		}
		
		_bgmPlayer.AudioMenuBGPlayer(0);
	}
	
	/// <summary>
	/// "On" is called when pausing and turns every frog's loop off; "Off" turns it back on. Entries
	/// without a frog are skipped.
	/// </summary>
	private void AudioLoopPause(string str){
		if(str == "On"){
			if(GameInfo.gamePlayers != null){
				for(var i=0;i<GameInfo.gamePlayers.Length;i++){
					if(GameInfo.gamePlayers[i].frog != null){
						(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).AudioLoop("Off");
					}
				}
			}
		}else if(str == "Off"){
			if(GameInfo.gamePlayers != null){
				for(var i=0;i<GameInfo.gamePlayers.Length;i++){
					if(GameInfo.gamePlayers[i].frog != null){
						(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).AudioLoop("On");
					}
				}
			}
		}

	}
	
	//-----------//
	// Optimizer //
	//-----------//
	
	
	IEnumerator Optimizer(string id){
		
		// Terrains are loaded only if none exist yet; the loop then polls every 0.3 seconds until
		// the optimizer is no longer loading.
		if(_gameEngine.optimizer){
			switch(id){
				case "singleRace":
					if(_gameEngine.terrains == null){
						StartCoroutine(_optimizer.LoadTerrains());
					}
					break;
				case "startTour":
					if(_gameEngine.terrains == null){
						StartCoroutine(_optimizer.LoadTerrains());
					}
					break;
				case "tutorial":
					if(_gameEngine.terrains == null){
						StartCoroutine(_optimizer.LoadTerrains());
					}
					break;
			}
			
			while(_optimizer.loading){
				yield return new WaitForSeconds(0.3f);
			}
			
		}
		
		// Each id builds its screen after loading; startTour waits one second more before showing
		// the start prefab.
		switch(id){
			case "singleRace":
				GameObject selectTrackIns = Instantiate(MenuUI[2]) as GameObject;
				_selectTrack = selectTrackIns.GetComponent(typeof(SelectTrack)) as SelectTrack;
				SelectingTrack();
				break;
			case "startTour":
				TourStart();
				PreViewTrack();
				_bgmPlayer.AudioMenuBGPlayer(1);
				yield return new WaitForSeconds(1f);
				Instantiate(MenuUI[3]);
				break;
			case "tutorial":
				InitTutorial();
				break;
		}
		
		
	}
	
	/// <summary>
	/// Captures model and skin when it starts and writes them back when done, so a change made
	/// during loading is undone. Calls made while busy are dropped.
	/// </summary>
	IEnumerator Optimizer_FrogSkin(string caller){
		if(_optimizerDone){
			var model = _frogModel;
			var skin = _frogSkin;
			
			_optimizerDone = false;
			
			if(_gameEngine.optimizer){
				StartCoroutine(_optimizer.LoadFrogSkin(4,model,skin));	
				while(_optimizer.loading){
					// Yielding any non-instruction value waits one frame before checking again.
					yield return true;
				}
			}else{
				_optimizerDone = true;
			}
			
			Debug.Log("ChangeFrogSkin "+model+" , "+skin);
			switch(caller){
				case "MyFrog":
					// The MyFrog caller applies the skin, wire image and plane lightmap, then
					// shows the model hidden earlier.
					_myFrog.frogs[model].renderer.material.SetTexture("_MainTex",_gameEngine.frogSkins[model].skin[skin]);
					_myFrog.frogWire.gameObject.guiTexture.texture = _myFrog.wireImg[model];
					_myFrog.plane.gameObject.renderer.material.SetTexture("_MainTex", _myFrog.lightMap[model]);
					
					_myFrog.frogs[model].SetActiveRecursively(true);
					break;
				case "SkinSwitcher":
					// The SkinSwitcher caller only changes the texture of the visible model and
					// plays a sound.
					_myFrog.frogs[model].renderer.material.SetTexture("_MainTex", _gameEngine.frogSkins[model].skin[skin]);
					_effectSounds.AudioPlayer("effect",21);
					break;
			}
			
			_frogModel = model;
			_frogSkin = skin;
		
			_optimizerDone = true;
		}
	}
	
	
	
	
}
