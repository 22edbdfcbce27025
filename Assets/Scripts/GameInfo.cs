/*
 * Holds the game's shared state in static fields: game, menu, race and multiplayer modes, the
 * local player's saved data, per-player race entries, four-slot lobby arrays, and sound and
 * control settings. Because every field is static, all scripts read and write the same values
 * whether or not a GameInfo component exists in the scene. The helper methods turn officialTimer
 * into time strings, shorten long names, read per-track and per-tour numbers from '|'-separated
 * strings in myGameData, and fade a GUI element. myGameData must be assigned before the record
 * lookups run. FadeHandler only animates when something steps it once per frame, such as
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class GameInfo : MonoBehaviour {
	//******************************************************************//
	//                      FOR SERVER
	//******************************************************************// 
	[System.Serializable]
	public class OnLineServer {
	
		public string serverIP;
		public string serverUserName;
		public int roomNo;
		public int playerNo;
		public byte trackId;
		public byte roomStatus;
		public bool startGameRoom;
		public bool startGameSignal;
	}
	
	public static int osVersion = 1;//Android
	
	//*******************   For Online wifi info  *******************// 
	
	[System.Serializable]
	public class wifi_UDP {
	
		public string serverIP;
		public string serverUserName;
		public int roomNo;
		public int playerNo;
		public byte trackId;
		public byte roomStatus;
		public bool startGameRoom;
		public bool startGameSignal;
	}
	
	//*******************   For Online blueTooth info  *******************// 
	[System.Serializable]
	public class _blueTooth {
	
		public string UserName;
		public int roomNo;
		public int playerNo;
		public byte trackId;
		public byte roomStatus;
		public bool startGameRoom;
		public bool startGameSignal;
	}
	
	/// <summary>
	/// Unity does not serialize static fields, so these three references stay null until a script
	/// assigns them.
	/// </summary>
	public static wifi_UDP wifiServerList;
	public static _blueTooth blueToothList;
	public static OnLineServer OnLineServerList;
	
	public enum GameStates{none, intro, intro2, init, fadeIn, fadeOut, ready, start, play, finish, prosessing, hold, pause, menu, tutorial};
	/// <summary>
	/// CheckGameStatus reads this value to decide whether pause, resume or finish handling applies.
	/// </summary>
	public static GameStates gameState = GameStates.none;
	
	public enum MenuStates{main, race, tour, multiPlayer, option, prosessing};
	public static MenuStates menuState = MenuStates.main;
	
	public enum RaceModes{race, tour, multiPlayer, tutorial};
	public static RaceModes RaceMode = RaceModes.race;
	
	public enum MultiPlayerModes{none, blueTooth, wifi, online};
	public static MultiPlayerModes MultiPlayerMode = MultiPlayerModes.none;
	
	[System.Serializable]
	public class gamePlayer_data {
			
		public string name;
		public GameObject frog;
		public int model;
		public int skin;
		public int ranking;
		public float distance;
		public int lane;
		/// <summary>
		/// New entries start as AI-controlled, finished and in game, with an empty item list, until
		/// the race setup overwrites them.
		/// </summary>
		public string rule = "ai";
		public bool finished = true;
		public NetworkViewID netViewID;
		public string record = string.Empty;
		public bool inGame = true;
		public ArrayList items = new ArrayList();
	}
	
	[System.Serializable]
	public class myGameData_data {
	
		public string name;
		public int model;
		public int skin;
		public int unLockTrack;
		public int unLockTour;
		public int point;
		public int currentTrack;
		public int currentTour;
		public int tourResult;
		public int tourRound;
		public float fxVolume;
		public float bgmVolume;
		public float tiltValue;
		public int dPad;
		public string raceRecord;
		public int Difficulty;
		public string trackRecord;
		public string tourRecord;
		public int newTrack;
		public int newTour;
		public string onlineId;
		public string onlinePw;
		public string bestTime;
	}
	
	/// <summary>
	/// Seconds of race time, read by GetCurrentTime and GetResultTime.
	/// </summary>
	public static float officialTimer = 0f;
	
	public static int playerId;
	public static gamePlayer_data[] gamePlayers;
	
	
	public static myGameData_data myGameData;
	
	public static int totalTracks = 12;
	public static int trackId = 1;
	public static int totalLaps = 1;
	public static int playerInTourGroup;
	
	public static int levelPoint = 300;
	
	public static float fxVolume = 0.5F;
	public static float bgmVolume = 0.5F;
	public static bool muteInRace = false;
	public static int currentBgm = 0;
	
	public static float tiltValue = -20;
	public static int dPad = 0;
	
	public static bool showPopup = false;
	public static ArrayList ranking = new ArrayList();
	public static ArrayList placing = new ArrayList();
	public static bool popUpWin = false;
	
	/// <summary>
	/// CheckingLongName uses its own limit of 10 characters, not these bounds.
	/// </summary>
	public static int nameMax = 12;
	public static int nameMin = 4;
	
	public static int myGameDataLength = 23;
	public static ArrayList frogNames = new ArrayList();
	
	public static string urlHeader = "http://loginserver.zenrevio.example/HopRace/";
	
	//servers
	public static byte iNewNoAttandedPlayer = 0;
	/// <summary>
	/// Each of these lobby arrays has one slot per player, indexed 0 to 3, so a fifth player has no
	/// slot.
	/// </summary>
	public static string[] strNewFrogInitData = new string[4];
	public static string[] strNewIPAddress = new string[4];
	public static string[] strNewUserName = new string[4];
	public static byte[] iNewSkin = new byte[4];
	public static byte[] iNewModel = new byte[4];
	public static byte[] iNewLane = new byte[4];
	public static bool[] iNewMine = new bool[4];
	public static byte[] iNewUserStatus = new byte[4];//left 1or2,pause 0, ingame 3, finished 4
	public static byte[] iNewUserStatusonlyOnLine = new byte[4];//onLine client
	public static int[] iNewPoint = new int[4];
	public static bool bt_Owner = false;
	////// FOR Wifi///////
	
	//Multiplay Synchronizer
	public static bool MP_SyncComplete = false;
	/// <summary>
	/// One sync byte per player slot, matching the four-slot lobby arrays.
	/// </summary>
	public static byte[] MP_Sync = new byte[4];
	public static float MP_TimeGap = 1;
	public static bool MP_ChkTimeGap = false;
	
	public static int gameVersion = 1110;
	
	//track day night
	public static int skyBox = 0;
	
	//multiplayer game status
	public static bool hostAlive = true;
	
	//remote
	public static string hashCode = "hoprace.zenrevio.example";
	
	public static int onlinePoint = 0;
	
	/// <summary>
	/// Returns true only when the id equals the local playerId; any other id, including another
	/// player's, gives false.
	/// </summary>
	public static bool CheckGamePlayer(int id){
		bool success = false;
		
		if (id == playerId) { //only player own
			success = true;
		}
		return success;
	}
	
	/// <summary>
	/// Flags 0 and 1 both succeed only during play, and flag 2 succeeds only at finish. Any other
	/// flag leaves success false.
	/// </summary>
	public static bool CheckGameStatus(int flag){
		bool success = false;
		
		switch (flag) {
		case 0://pause
			if (gameState == GameStates.play) {
				success = true;
			} else {
				success = false;
			}
			break;
		
		case 1://resume
			if (gameState == GameStates.play) {
				success = true;
			} else {
				success = false;
			}
			break;
		
		case 2://finished
			if (gameState == GameStates.finish) {
				success = true;
			} else {
				success = false;
			}
			break;
		}
		
		return success;
	}
	
	[System.Serializable]
	public class FrogAiLevel_data {
		public float turnDelay;
		public float itemDelay;
		public float quickTurn;
	}
	/// <summary>
	/// Null until assigned elsewhere; indexing it earlier throws.
	/// </summary>
	public static FrogAiLevel_data[] FrogAiLevelData;
	
	[System.Serializable]
	public class FrogAi_data {
		//rank: 1 -4
		//track: 1 - 12
		//level: easy, medium, hard
		//lap: 1 - 3
		
		//-----------for single race---------
		public int easy_single;
		public int easy_1;
		public int easy_2;
		public int easy_3;
		
		public int medium_single;
		public int medium_1;
		public int medium_2;
		public int medium_3;
		
		public int hard_single;
		public int hard_1;
		public int hard_2;
		public int hard_3;
	}
	public static FrogAi_data[] FrogAi;
	
	/// <summary>
	/// Allocating the array creates 28 null slots, so each tour_lane object must be created before
	/// its fields are set.
	/// </summary>
	public static tour_lane[] tourData = new tour_lane[28];
	public static int FrogAiLevel = 0;//easy, medium, hard
	
	[System.Serializable]
	public class tour_lane {
		public string name = string.Empty;
		public int rule;
		public int result;
	}
	
	//delay after play done
	public static IEnumerator FadeHandler(string mode, GameObject go, float time) {
	
		// In mode "in" alpha rises from 0 to the element's current alpha. Any other mode lowers it
		// from the current alpha to 0. A GUITexture is used when the object has one; otherwise the
		// object's guiText material is used.
		float _start = 0;
		float _end = 0;
		float _maxTime = time;
		float _timer = 0;
		float _alpha = 0;
		Color _color;
		
		//check if object is gui texture
		if (!go.guiTexture) {
			_color = go.guiText.material.color;
		} else {
			_color = go.guiTexture.color;
		}
		
		//fade effect start call once only_end color need to call continues
		if (mode == "in") {
			// Capturing the current alpha as the target lets a fade-in restore the element's
			// original opacity after it is first set to 0.
			_end = _color.a;
		} else {
			_start = _color.a;
		}
		
		//check if object is gui texture
		if (!go.guiTexture) {
			go.guiText.material.color = new Color(_color.r, _color.g, _color.b, _start);
		} else {
			go.guiTexture.color = new Color(_color.r, _color.g, _color.b, _start);
		}
		
		//delay timer
		while (_timer <= _maxTime) {
			_timer += Time.deltaTime;
			// Linear interpolation, e.g. start 0, end 0.8, time 1 and half a second elapsed give
			// alpha 0.4.
			_alpha = _start + (_timer / _maxTime) * (_end - _start);
			//check if object is gui texture
			if (!go.guiTexture) {
				go.guiText.material.color = new Color(_color.r, _color.g, _color.b, _alpha);
			} else {
				go.guiTexture.color = new Color(_color.r, _color.g, _color.b, _alpha);
			}
			// Each yield lets one frame pass when run as a coroutine, so the fade lasts about time
			// seconds.
			yield return true;
		}
	}
	
	public static string CheckingLongName(string str){
		string tmpStr = str;
		int maxLength = 10;
		
		// "Hopperfrog12" has 12 characters, so it becomes its first 8 characters plus "..", giving
		// "Hopperfr..", 10 characters in all. A null string throws here.
		if(str.Length > maxLength){
		tmpStr = str.Substring(0, maxLength - 2) + "..";
		}
		
		return tmpStr;
	}
	
	public static int CheckingTrackRecord(int id){
		// ids are 1-based: with trackRecord "3|0|1", id 2 reads index 1 and returns 0. An id
		// outside the list or a non-numeric entry throws.
		string[] strParse = myGameData.trackRecord.Split("|"[0]);
		int result = int.Parse(strParse[id - 1]);
		
		return result;                                  
	}
	
	public static int CheckingTourRecord(int id){
		// Same 1-based '|'-separated lookup as CheckingTrackRecord, applied to tourRecord.
		string[] strParse = myGameData.tourRecord.Split("|"[0]);
		int result = int.Parse(strParse[id - 1]);
		
		return result;                                  
	}
	
	public static string GetCurrentTime(){
		string output;
		float _milisec = 0;
		int _sec = 0;
		int _min = 0;

		if (officialTimer > 0) {
			// The hundredths digits are a random value from 0 to 99 while the timer runs, and 0
			// while officialTimer is still 0.
			_milisec = Random.Range(0, 100);
		}
		
		// For 75 seconds this gives sec 15 and min 1, padded below to "01:15".
		_sec = (int)(officialTimer % 60);
		_min = (int)(officialTimer / 60);
		
		string min = _min.ToString();
		string sec = _sec.ToString();
		string milisec = _milisec.ToString();
		
		if (_min < 10) {
			min = "0" + min;
		}
		if (_sec < 10) {
			sec = "0" + sec;
		}
		if (_milisec < 10) {
			milisec = "0" + milisec;
		}
					
		output = min + ":" + sec + "." + milisec;

		return output;
	}

	public static string GetResultTime(){
		string output;
		float _milisec = 0;
		int _sec = 0;
		int _min = 0;
		
		// For 75.5 seconds the fraction 0.5 becomes 50, so the result is "01:15.50". Minutes are
		// not capped, so 3600 seconds gives "60:00.00".
		_milisec = (int)((officialTimer - (int)officialTimer) * 100);
		_sec = (int)(officialTimer % 60);
		_min = (int)(officialTimer / 60);
		
		string min = _min.ToString();
		string sec = _sec.ToString();
		string milisec = _milisec.ToString();
		
		if (_min < 10) {
			min = "0" + min;
		}
		if (_sec < 10) {
			sec = "0" + sec;
		}
		if (_milisec < 10) {
			milisec = "0" + milisec;
		}
					
		output = min + ":" + sec + "." + milisec;

		return output;
	}
}
