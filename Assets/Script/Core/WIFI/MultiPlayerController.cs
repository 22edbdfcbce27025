/*
 * Drives the multiplayer menus for three transports (Wi-Fi, online and Bluetooth) through string
 * ids passed to MenuSwitcher. Each id destroys and instantiates page prefabs from Pages and, for
 * the current GameInfo.MultiPlayerMode, calls the matching connection component. Those components
 * are cached when a transport id ("wifi", "bluetooth", "onlineObjectStart") instantiates a Coms
 * prefab, so that id must come before any call that uses them. localMenuId and isServerClient
 * record the last step and role, and OnDisconnectedFromServer and the join-again helpers read them
 * to choose where to return.
 */
using UnityEngine;
using System.Collections;


public class MultiPlayerController : MonoBehaviour
{
    /// <summary>
    /// Connection prefabs by index: 0 for Wi-Fi, 1 for Bluetooth, 2 for online, as instantiated in
    /// MenuSwitcher.
    /// </summary>
    public GameObject[] Coms;
    /// <summary>
    /// Page prefabs addressed by fixed index; Pages[10] is added next to Pages[1] whenever the mode
    /// is online.
    /// </summary>
    public GameObject[] Pages;

    /// <summary>
    /// "0" means no game has been chosen; every join path does nothing while it holds "0".
    /// </summary>
    [HideInInspector]
    public string selectGame = "0";
    /// <summary>
    /// "0" blocks the "onlineServer" step from opening Pages[4].
    /// </summary>
    [HideInInspector]
    public string gameServer = "0";

    private GameEngine _gameEngine;
    private MenuController _menuController;
    private UDPConnectionGUI _UDPConnectionGUI;
    private NetworkLevelLoad _NetworkLevelLoad;
    private BlueToothEntry _BlueToothEntry;
    private BlueTooth_NetworkLevelLoad _BlueTooth_NetworkLevelLoad;
    private OnLine_MasterServer _OnLine_MasterServer;
    private OnLine_NetworkLevelLoad _OnLine_NetworkLevelLoad;

    /// <summary>
    /// Set when the application quits, so that OnDisconnectedFromServer returns early during
    /// shutdown.
    /// </summary>
    private bool OnAbortQuit;
    /// <summary>
    /// The "selectTrack" step creates a room only when this is above 0.
    /// </summary>
    [HideInInspector]
    public int selectTrack;
    /// <summary>
    /// An id equal to this one is ignored by MenuSwitcher; cases that reset it to empty can be
    /// triggered again by the same button.
    /// </summary>
    private string _prevId;
    /// <summary>
    /// Values 9, 10, 11 and 14 steer OnDisconnectedFromServer; -1 is set after a disconnect and
    /// read by the join-again helpers; 99 matches none of these.
    /// </summary>
    private int localMenuId;
    /// <summary>
    /// 0:client, 1:server
    /// </summary>
    private byte isServerClient;
    //for online
    public string TCPIPport;
    public string ServerIP;
    public string useNAT;

    /// <summary>
    /// GameEngine and MenuController are expected on this same GameObject.
    /// </summary>
    void Start () {
        _gameEngine = (GameEngine)GetComponent (typeof(GameEngine));
        _menuController = (MenuController)GetComponent (typeof(MenuController));
        selectTrack = 0;
    }
	
    public void MenuSwitcher(string id){
        // Each id is handled once until a different id arrives, so a repeated button press makes
        // no second page or connection.
        if (id != _prevId) {
            _prevId = id;
            switch (id) {
            case "main":
                localMenuId = 0;
                ClearMenuObj("all");
                Instantiate(Pages[0]);
                break;
	        case "backToRace":
                localMenuId = 1;
                ClearMenuObj("all");
			    _menuController.MenuSwitcher("race");
                break;
            // In online mode this recurses into "onlineServerList", which leaves _prevId at that
            // id and restores the online mode after its own DestroyMultiplayer.
            case "backToMultiplayerMain":
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    MenuSwitcher("onlineServerList");
                } else {
                    if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth) {
                        _BlueToothEntry.DisconnectBlueTooth();
                    }
                    ClearMenuObj("all");
                    Instantiate(Pages[0]);
                }
                localMenuId = 2;

                // ClearClient must run before DestroyMultiplayer, because DestroyMultiplayer sets
                // the mode to none and ClearClient's switch would then match nothing.
                ClearClient("all");
                DestroyMultiplayer("all");
                break;
            case "backToLobby":    
                localMenuId = 3;
                ClearMenuObj("all");
		        Instantiate(Pages[1]);
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    Instantiate(Pages[10]);
                }
                break;
            // Tears down the room for the current transport, then returns to the lobby page;
            // GoToGameLobby and "defferentVersion" also end here.
            case "cancelRoom":    
                localMenuId = 4;
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						cancelRoomforWiFi ();
						break;
					case GameInfo.MultiPlayerModes.online:
						cancelRoomforOnLine ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						cancelRoomforBlueTooth ();
						break;
				}
                ClearMenuObj("all");
		        Instantiate(Pages[1]);
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    Instantiate(Pages[10]);
                }
                break;

                
            //for BlueTooth
            case "bluetoothGameLobby":    
                Instantiate(Pages[1]);
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    Instantiate(Pages[10]);
                }
            break;

            //for networking
            case "wifi":    
                localMenuId = 6;
                GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
                GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.wifi;
                ClearMenuObj("all");
		        Instantiate(Pages[1]);
                // The two components cached from the Wi-Fi prefab serve every later Wi-Fi call in
                // this class.
                GameObject udpObj = Instantiate(Coms[0]) as GameObject;
                _UDPConnectionGUI = udpObj.GetComponent (typeof(UDPConnectionGUI)) as UDPConnectionGUI;
                _NetworkLevelLoad = udpObj.GetComponent (typeof(NetworkLevelLoad)) as NetworkLevelLoad;
                break;
            //for Bluetooth
            case "bluetooth":
                localMenuId = 5;
                GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
                GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.blueTooth;
                ClearMenuObj("all");
                // No page is opened here; only the Bluetooth prefab is created and its components
                // cached.
                GameObject btObj = Instantiate(Coms[1]) as GameObject;
                _BlueToothEntry = btObj.GetComponent (typeof(BlueToothEntry)) as BlueToothEntry; 
                _BlueTooth_NetworkLevelLoad = btObj.GetComponent (typeof(BlueTooth_NetworkLevelLoad)) as BlueTooth_NetworkLevelLoad;
                break;
            //for OnLine
            case "online":
                localMenuId = 7;
                GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
                GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.online;
                ClearMenuObj("all");
                Instantiate(Pages[5]);
                break;
            case "onlineObjectStart":    
                // Must run before any online step, since _OnLine_MasterServer and
                // _OnLine_NetworkLevelLoad stay unset until now.
                GameObject olObj = Instantiate(Coms[2]) as GameObject;
                _OnLine_MasterServer = olObj.GetComponent (typeof(OnLine_MasterServer)) as OnLine_MasterServer;
                _OnLine_NetworkLevelLoad = olObj.GetComponent (typeof(OnLine_NetworkLevelLoad)) as OnLine_NetworkLevelLoad;
                break;
            case "onlineLogin":
                // A logout request is sent before the login page opens.
                OnlineLogOut();
                ClearMenuObj("all");
                Instantiate(Pages[6]);
                break;    
            case "onlineLoginBtn":
                // The page is found by its clone name; the coroutine runs on this component, not
                // on the page.
                OnlineLogin ologin = GameObject.Find("OnlineLogin(Clone)").GetComponent(typeof(OnlineLogin)) as OnlineLogin;
                StartCoroutine(ologin.Login());
                _prevId = string.Empty;
                break;
            case "onlineNew":
                ClearMenuObj("all");
                Instantiate(Pages[7]);
                break;    
            case "onlineNewBtn":
                OnlineNew onew = GameObject.Find("OnlineNew(Clone)").GetComponent(typeof(OnlineNew)) as OnlineNew;
                StartCoroutine(onew.Register());
                _prevId = string.Empty;
                break;
            case "onlineRemember":
                OnlineLogin ologinRemember = GameObject.Find("OnlineLogin(Clone)").GetComponent(typeof(OnlineLogin)) as OnlineLogin;
                ologinRemember.ClickRememberMark();
                _prevId = string.Empty;
                break;
                
            case "createRoom":    
                localMenuId = 8;
                ClearMenuObj("all");
                Instantiate(Pages[2]);
		        // Marks this player as the server; the join helpers set it back to 0.
		        isServerClient = 1;
                break;    
            case "onlineServerList":    
                // DestroyMultiplayer resets the mode to none, so the online mode is set again
                // after it.
                DestroyMultiplayer("all");
                ClearMenuObj("all");
                Instantiate(Pages[8]);
                GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.online;
                break;
            case "onlineServer":
                if (gameServer != "0") {
                    ClearMenuObj("all");
                    Instantiate(Pages[4]);
                }
                _prevId = string.Empty;
                break;
            case "onlineGameLobby":
                GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
                GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.online;
                ClearMenuObj("all");
                Instantiate(Pages[1]);
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    Instantiate(Pages[10]);
                }
            break;
            
            case "selectTrack":
                localMenuId = 9;
                if(selectTrack > 0){
                    ClearMenuObj("all");
                    Instantiate(Pages[3]);
                    // The track number is passed as a byte to the room-creation call for the
                    // current transport.
                    switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						_NetworkLevelLoad.clearAllData();
                        _UDPConnectionGUI.createRoom((byte)selectTrack);
						break;
					case GameInfo.MultiPlayerModes.online:
						_OnLine_MasterServer.OLcreateRoom((byte)selectTrack);
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
                        _BlueToothEntry.BTcreateRoom((byte)selectTrack);
                        break;
					}
                    
                }
                _prevId = string.Empty;
                break;    
            case "joinRoom":    
                localMenuId = 10;
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						joinRoomforWiFi ();
						break;
					case GameInfo.MultiPlayerModes.online:
						joinRoomforOnLine ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						joinRoomforBlueTooth ();
						break;
					}
                _prevId = string.Empty;
                break;
            // localMenuId is updated only after the helper runs, so the helper still sees -1 when
            // a disconnect preceded this step.
            case "joinRoomAgain":    
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						joinRoomAgainforWiFi ();
						break;
					case GameInfo.MultiPlayerModes.online:
						joinRoomAgainforOnLine ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						joinRoomAgainforBlueTooth ();
						break;
					}
                localMenuId = 11;
                break;
                
            case "ready":
                localMenuId = 12;
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						_NetworkLevelLoad.clickedStartButton ();
						break;
					case GameInfo.MultiPlayerModes.online:
						_OnLine_NetworkLevelLoad.OLclickedStartButton ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						_BlueTooth_NetworkLevelLoad.BTclickedStartButton ();
						break;
					}
                break;    
            case "start":
                localMenuId = 13;

                ClearMenuObj("all");
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
       					_NetworkLevelLoad.startMultiPlayer();
						break;
					case GameInfo.MultiPlayerModes.online:
						_OnLine_NetworkLevelLoad.OLstartMultiPlayer ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						_BlueTooth_NetworkLevelLoad.BTstartMultiPlayer ();
						break;
					}

                break;
            case "startClient":
                // OnDisconnectedFromServer checks for 14 to cancel the room if the game is still
                // in the menu state.
                localMenuId = 14;
                GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
                ClearMenuObj("all");
                break;
                
            case "ClearMultiplayer":
                localMenuId = 15;
                ClearMenuObj("all");
    			// ClearMultiplayer switches on the mode, so it must run before DestroyMultiplayer
    			// resets the mode to none.
    			ClearMultiplayer();
    			DestroyMultiplayer("all");
                break;
            case "backToLobbyInGame":    
                localMenuId = 16;
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						backToLobbyInGameforWiFi ();
						break;
					case GameInfo.MultiPlayerModes.online:
						backToLobbyInGameforOnLine ();
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						backToLobbyInGameforBlueTooth ();
						break;
					}
				// The nested call sets _prevId to "backToLobby" and opens the lobby pages.
				MenuSwitcher ("backToLobby");
                
                break;
            case "backToMainMenuInGame":    
                localMenuId = 17;
                ClearMultiplayer();
    			DestroyMultiplayer("all");
                
                break;
            case "runUDPclient":
                ClearClient("all");
                _UDPConnectionGUI.LoadClientWIFI_UDP();
                break;
            case "BackToLobbyWithDelay":
                // Only Bluetooth starts the delayed return; the Wi-Fi and online cases do nothing
                // here.
                switch (GameInfo.MultiPlayerMode) {
					case GameInfo.MultiPlayerModes.wifi:
						break;
					case GameInfo.MultiPlayerModes.online:
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						StartCoroutine(BackToLobbyWithDelay());
						break;
					}
            break;
            case "onlineInfoIcon":    
                // Only the Pages[1] clone is destroyed; a Pages[10] clone, if any, stays in place.
                ClearMenuObj(Pages[1].name);
                Instantiate(Pages[9]);
            break;
            case "onlineInfoPage":    
                Instantiate(Pages[1]);
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
                    Instantiate(Pages[10]);
                }
            break;
            case "defferentVersion":    
                // Shows popUpNotices[4], then cancels the room through the "cancelRoom" path.
                Instantiate(_gameEngine.popUpNotices[4]);
				MenuSwitcher("cancelRoom");
            break;
            }
        }
    }
    
    public void ResetlocalMenuId(){
        // 99 matches none of the localMenuId values tested elsewhere, so a later disconnect takes
        // the default branches.
        localMenuId = 99;    
    }
	//Wi-Fi
	private void cancelRoomforWiFi(){
		// The connection is closed before the network level data is cleared.
		DisConnectCom();
		_NetworkLevelLoad.clearAllData();
	}
	//OnLine
	private void cancelRoomforOnLine(){
		_OnLine_MasterServer.OLcancelRoom();
	}
	//Bluetooth
	private void cancelRoomforBlueTooth(){
		_BlueToothEntry.BTcancelRoom("0");
	}
	
	//Wi-Fi
	private void joinRoomforWiFi(){
		// On a failed connection the player is sent back to the lobby through cancelRoom after 1.5
		// seconds.
		if(selectGame != "0"){
			NetworkConnectionError connectResult = _UDPConnectionGUI.connectHost(selectGame);
			if(connectResult == NetworkConnectionError.NoError){
				ClearMenuObj("all");
				Instantiate(Pages[3]);
				isServerClient = 0;
			}else{
				StartCoroutine(GoToGameLobby());
			}
		}
	}
	//OnLine
	private void joinRoomforOnLine(){
		// The three flags are reset before connecting. An IP string such as "a|b" splits into two
		// entries and goes to OLConnectHostMul; a single entry uses OLConnectHost.
		if(selectGame != "0" && TCPIPport != null && ServerIP != null){
			_OnLine_MasterServer.SetOwnerExit(0);
			_OnLine_MasterServer.SetExitGameByMyself(false);
			_OnLine_MasterServer.OLsetStartClientSignal(false);
			NetworkConnectionError connectResult;
			
			string[] tmpIpArray = ServerIP.Split(new char[]{'|'});
			
			if(tmpIpArray.Length == 1){
				connectResult = _OnLine_MasterServer.OLConnectHost(ServerIP,TCPIPport,useNAT);
			}else if(tmpIpArray.Length > 1){
				connectResult = _OnLine_MasterServer.OLConnectHostMul(tmpIpArray,TCPIPport,useNAT);
			}else{
				connectResult = NetworkConnectionError.InvalidPassword;
			}
			
			if(connectResult == NetworkConnectionError.NoError){
				ClearMenuObj("all");
				Instantiate(Pages[3]);
				isServerClient = 0;
			}else{
				StartCoroutine(GoToGameLobby());
			}
		}
	}
    private IEnumerator GoToGameLobby ()
    {
        // The 1.5-second pause comes before the room is cancelled and the lobby is shown again.
        yield return new WaitForSeconds(1.5f);
        MenuSwitcher("cancelRoom");
     }
	//Bluetooth
	private void joinRoomforBlueTooth(){
		// No connection result is checked for Bluetooth; the room page opens and BTWhoAmI is
		// called.
		if(selectGame != "0"){

			ClearMenuObj("all");
			Instantiate(Pages[3]);
		    isServerClient = 0;
	    	 _BlueToothEntry.BTWhoAmI();
		}
	}
	//Wi-Fi
	private void joinRoomAgainforWiFi(){
		
			_UDPConnectionGUI.setStartGameSignal(false);
			// Clears the start signal, sends this player's status 1 with the local IP, and resets
			// the counters before choosing a page.
			_NetworkLevelLoad.sendUserStatusDoubleCheck((byte)GameInfo.playerId,1,_UDPConnectionGUI.getIPAddress());
			GameInfo.iNewNoAttandedPlayer = 0;
			GameInfo.wifiServerList.roomStatus = 0;
			ClearMenuObj("all");
			// -1 means the connection dropped, so the player goes to the lobby and UDP is closed;
			// otherwise the room page is shown again.
			if (localMenuId == -1) {
				Instantiate(Pages[1]);
				if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
					Instantiate(Pages[10]);
				}
				_UDPConnectionGUI.disconnectWIFI_UDP();
			} else {
				Instantiate(Pages[3]);
			}
	}
	//OnLine
	private void joinRoomAgainforOnLine(){
		
		// Resets the exit and start flags and sends status 1 before rebuilding pages the same way
		// as the Wi-Fi version.
		_OnLine_MasterServer.SetExitGameByMyself(false);
		_OnLine_MasterServer.OLsetStartGameSignal(false);
		_OnLine_NetworkLevelLoad.OLsendUserStatus((byte)GameInfo.playerId,1,0);
		GameInfo.iNewNoAttandedPlayer = 0;
		GameInfo.OnLineServerList.roomStatus = 0;
		ClearMenuObj("all");
        if (localMenuId == -1) {
			Instantiate(Pages[1]);
		if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
			Instantiate(Pages[10]);
		}
		} else {
			Instantiate(Pages[3]);
		}
	}
	//Bluetooth
	private void joinRoomAgainforBlueTooth(){
		
		_BlueToothEntry.BTsetStartGameSignal(false);
		_BlueTooth_NetworkLevelLoad.BTsendUserStatus((byte)GameInfo.playerId,1);

		GameInfo.iNewNoAttandedPlayer = 0;
		GameInfo.blueToothList.roomStatus = 0;
		ClearMenuObj("all");
        if (localMenuId == -1) {
            Instantiate(Pages[1]);
        }
        else {
		    Instantiate(Pages[3]);
        }
        // Sets the where-am-I value to 2 after rejoining; backToLobbyInGameforBlueTooth sets 1 and
        // BackToLobbyWithDelay tests for 99.
        _BlueToothEntry.SetWhereAmI(2);
	}
	
    private void DisConnectCom(){
		// Only Wi-Fi acts here; a server sets the room status to 2 before closing UDP.
		switch (GameInfo.MultiPlayerMode) {
			case GameInfo.MultiPlayerModes.wifi:
				//Wi-Fi
			    if(_UDPConnectionGUI.checkIsServer() == 1)
			    	GameInfo.wifiServerList.roomStatus = 2;
				_UDPConnectionGUI.disconnectWIFI_UDP();
				break;
			case GameInfo.MultiPlayerModes.online:
				//OnLine
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				//Bluetooth
				break;
			}
    }
    private void ClearClient(string obj){
		// Only Wi-Fi has client cleanup; the other modes fall through with no effect.
		switch (GameInfo.MultiPlayerMode) {
			case GameInfo.MultiPlayerModes.wifi:
				//Wi-Fi
				_UDPConnectionGUI.disconnectWIFI_UDPClient();

				break;
			case GameInfo.MultiPlayerModes.online:
				//OnLine
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				//Bluetooth
				break;
			}
    }
    private void ClearServer(string obj){
		switch (GameInfo.MultiPlayerMode) {
			case GameInfo.MultiPlayerModes.wifi:
				//Wi-Fi
				_UDPConnectionGUI.disconnectWIFI_UDPServer();
				break;
			case GameInfo.MultiPlayerModes.online:
				//OnLine
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				//Bluetooth
				break;
			}
    }
    
    
	//Wi-Fi
    private void backToLobbyInGameforWiFi(){
		
		// Both roles end by restarting the UDP client; a server first shuts down its server side.
		_UDPConnectionGUI.setStartGameSignal(false);
		_UDPConnectionGUI.clearAllwifiData();
		
		_NetworkLevelLoad.clearAllData();
		if(isServerClient == 1){
			ClearServer("all");
			_UDPConnectionGUI.LoadClientWIFI_UDP();
		}else{
			ClearClient("all");
			_UDPConnectionGUI.LoadClientWIFI_UDP();
		}
	}
	//OnLine
	private void backToLobbyInGameforOnLine(){
		
		// Marks this player with status 3 locally and remotely, and flags the exit as self-made,
		// so that OnDisconnectedFromServer skips the delayed lobby return.
		GameInfo.iNewUserStatusonlyOnLine[GameInfo.playerId] = 3;
		 
		_OnLine_NetworkLevelLoad.OLsendUserStatus((byte)GameInfo.playerId,3,3);
		_OnLine_MasterServer.SetExitGameByMyself(true);
		_OnLine_MasterServer.OLsetStartGameSignal(false);
		_OnLine_MasterServer.OLcancelRoom();

	}
	//Bluetooth
	private void backToLobbyInGameforBlueTooth(){
		// Sends status 3 and clears this player's inGame flag before resetting Bluetooth data.
		_BlueTooth_NetworkLevelLoad.BTsendUserStatus((byte)GameInfo.playerId,3);
		_BlueToothEntry.BTcancelRoom("1");
		
		GameInfo.gamePlayers[GameInfo.playerId].inGame = false;
		_BlueToothEntry.BTsetStartGameSignal(false);
		_BlueToothEntry.BTclearAllData();
		_BlueToothEntry.SetWhereAmI(1);
	}
	
    private void DestroyMultiplayer(string obj){
		// The mode is reset to none on every call, whatever obj is.
		GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.none;
		if(obj == "all"){
			for(int i=0;i < Coms.Length; i++){
				string tmpStr = Coms[i].name;
				// Clones are found by prefab name plus "(Clone)", Unity's default name for
				// instantiated copies; only the first match per name is destroyed.
				if (GameObject.Find(tmpStr + "(Clone)")) {
					Destroy (GameObject.Find(tmpStr + "(Clone)"));
				}
			}
		}else{
		    if (GameObject.Find(obj + "(Clone)")) {
			    Destroy (GameObject.Find(obj + "(Clone)"));
		    }
	    }
	}
    
    public void ClearMenuObj(string obj){
		if(obj == "all"){
			for(int i=0;i < Pages.Length; i++){
				// Empty slots in Pages are skipped.
				if(Pages[i]){
					string tmpStr = Pages[i].name;
					if (GameObject.Find(tmpStr + "(Clone)")) {
						Destroy (GameObject.Find(tmpStr + "(Clone)"));
					}
				}
			}
		}else{
		    if (GameObject.Find(obj + "(Clone)")) {
			    Destroy (GameObject.Find(obj + "(Clone)"));
		    }
	    }
	    
    }
    
    private void ClearMultiplayer(){
		//Wi-Fi
		switch (GameInfo.MultiPlayerMode) {
			case GameInfo.MultiPlayerModes.wifi:
				//Wi-Fi
			    _NetworkLevelLoad.sendUserStatus((byte)GameInfo.playerId,3);
				_UDPConnectionGUI.disconnectWIFI_UDPServer();
				_UDPConnectionGUI.disconnectWIFI_UDPClient();
    			_UDPConnectionGUI.clearAllwifiData();
				break;
			case GameInfo.MultiPlayerModes.online:
				//OnLine
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				//Bluetooth
				break;
			}
	}
    
    private IEnumerator BackToLobbyWithDelay() {
		// Local variables hide the fields of the same name.
		GameEngine _gameEngine = (GameEngine)GetComponent(typeof(GameEngine));
		
		// Marks the host as gone and shows popUpNotices[2] unless a race result page is already
		// open, then waits 3.5 seconds.
		GameInfo.hostAlive = false;
			if (!GameObject.Find ("RaceResult(Clone)")) {
				Instantiate (_gameEngine.popUpNotices[2]);
			}
			yield return new WaitForSeconds (3.5f);
			// Nothing more happens if the game returned to the menu during the wait. A finished
			// player gets the race result; an unfinished one goes back to main or the lobby, and
			// Wi-Fi also restarts its UDP client.
			if (GameInfo.gameState != GameInfo.GameStates.menu) {
				MenuController _menuController = (MenuController)GetComponent(typeof(MenuController));
				if(GameInfo.gamePlayers[GameInfo.playerId].finished){
					if (!GameObject.Find ("RaceResult(Clone)")) {
						_gameEngine.ClearGame();
						_menuController.MenuSwitcher("raceResult");
					}
				}else{
					if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth){
						if(_BlueToothEntry.getWhereAmI() == 99){
							_menuController.MenuSwitcher("blueTooth_backToMain");
						}else{
							_menuController.MenuSwitcher("multiPlayer_backToLobby");
						}
					}else{
						_menuController.MenuSwitcher("multiPlayer_backToLobby");
					}
				}
				if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.wifi) 
					MenuSwitcher("runUDPclient");
				BgmPlayer _bgmPlayer = (BgmPlayer)GetComponent(typeof(BgmPlayer));
				_bgmPlayer.AudioPlayer("stop");
			}
	}
	
	public void OnlineLogOut(){
		
		
		string Device = string.Empty;
		
		Device = GameInfo.myGameData.name;
		
		// Posts the hash, online id and device name to urlHeader plus "LogOut.php"; the request
		// starts on construction and its reply is not read.
		string url = GameInfo.urlHeader + "LogOut.php";

        WWWForm form = new WWWForm();
        form.AddField("login_hash", GameInfo.hashCode);
        form.AddField("login_id", GameInfo.myGameData.onlineId);
        form.AddField("login_device", Device);
        
        WWW siteSend = new WWW(url, form);
    }
    
    
	void OnApplicationQuit() {
		// The flag is set first so that disconnect callbacks raised during shutdown are ignored.
		OnAbortQuit = true;
		if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
			OnlineLogOut();
		}else if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.wifi){
			_UDPConnectionGUI.disconnectWIFI_UDPServer();
			_UDPConnectionGUI.disconnectWIFI_UDPClient();
		}
	}

    
    /// <summary>
    /// Unity calls this when the client loses the server.
    /// </summary>
    private void OnDisconnectedFromServer() {
		if(OnAbortQuit){
			return;
		}
		
		if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.wifi){
		
				_NetworkLevelLoad.InitializeConnectedCnt();
    
                // During track selection or joining (9, 10 or 11) the room is simply cancelled;
                // otherwise only a client whose own status is 2 starts the delayed lobby return.
                if (localMenuId == 9 || localMenuId == 10 || localMenuId == 11) {
                    MenuSwitcher("cancelRoom");
                } else {
                    if (isServerClient != 1) {
                        if (GameInfo.iNewUserStatus[GameInfo.playerId] == 2) {
                            StartCoroutine(BackToLobbyWithDelay());
                            if (localMenuId == 14 && GameInfo.gameState == GameInfo.GameStates.menu) {
                                MenuSwitcher("cancelRoom");
                            }
                        	_UDPConnectionGUI.setStartGameSignal(false);
                        }
                    }

                }
		}else if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online){
                        // Same rule as Wi-Fi, but without the cancel branch, and skipped when the
                        // player left by their own choice.
                        if (localMenuId != 9 && localMenuId != 10 && localMenuId != 11) {
                            if (isServerClient != 1) {
                                if (GameInfo.iNewUserStatus[GameInfo.playerId] == 2 && !_OnLine_MasterServer.GetExitGameByMyself()) {
                                    StartCoroutine(BackToLobbyWithDelay());
                                }
                            }

                        }
		}else if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth){
                //Bluetooth
                _BlueToothEntry.OnBluetoothDisconnectedUNITY_PC();
		}
    	// -1 tells the join-again helpers that the last connection dropped.
    	localMenuId = -1;
    }


}
