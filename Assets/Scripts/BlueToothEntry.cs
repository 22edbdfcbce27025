/*
 * Runs a Bluetooth multiplayer session: connect and disconnect callbacks, the owner's room, the
 * visitor roster and the single send path used by the item scripts. The owner fills slot 0 of the
 * GameInfo roster arrays and appends each visitor that announces itself. Visitors learn the roster
 * and the owner's details from broadcast strings. Each peer is told apart by a made-up "virtual
 * IP", and WhereAmI decides what a disconnect does. BTsendDataManager stays silent until
 * StartNewSession clears bDisconnectedFlag.
 */
using UnityEngine;

public class BlueToothEntry : MonoBehaviour{
	private GameEngine          _gameEngine;
    private MultiPlayerController _multiPlayerController;
    private EffectSounds _effectSounds;
    
	/// <summary>
	/// 0 until a session starts. StartNewSession sets 1, BTcreateRoom and BTWhoAmI set 2, and a
	/// disconnect while at 3 sets 99; other values arrive through SetWhereAmI.
	/// </summary>
	private byte WhereAmI = 0; // Lobby, Select room, wait room, Game
	
    private string     myVirtualIP = "0.0.0.-1"; // as Unique key in BlueTooth Communication Channel
	/// <summary>
	/// 0 while the owner's room is open, 1 otherwise. It is sent to visitors inside the owner
	/// information and read back through BTWhereIsOwner.
	/// </summary>
	private byte		BTOwnerExit = 1;
    
    /// <summary>
    /// Starts true, so BTsendDataManager sends nothing until StartNewSession sets it to false;
    /// every disconnect path sets it true again.
    /// </summary>
    private bool        bDisconnectedFlag = true;
    
    void Start () {
        GameObject Gengine = GameObject.Find("_GameEngine");
        
        _multiPlayerController    = Gengine.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
        _gameEngine               = Gengine.GetComponent(typeof(GameEngine)) as GameEngine;
        _effectSounds               = Gengine.GetComponent(typeof(EffectSounds)) as EffectSounds;
		
		GameInfo.blueToothList = new GameInfo._blueTooth();
		GameInfo.blueToothList.startGameRoom = false;                               
		GameInfo.blueToothList.startGameSignal = false;
	}
	
	// PeakSDK Open Bluetooth after Connected
	void OnBluetoothConnected(){        
        StartNewSession();
    }
	
    
    // Called if connected with any Player
    void StartNewSession(){
        bDisconnectedFlag   = false;
        
        // 1. Generally, client extracted Lobby Information.
        GameInfo.bt_Owner = false;
        
        // Clears the roster arrays before the lobby is shown, so players from an earlier session
        // do not remain.
        BTclearAllData();   
        
        GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
        _multiPlayerController.MenuSwitcher("bluetoothGameLobby");
        WhereAmI = 1;
        
	}
    
	void OnBluetoothPickerCancel(){
        DisconnectBlueTooth();
		if(gameObject.active) Destroy(gameObject);
        _multiPlayerController.MenuSwitcher("main");
   	}
   
   	
    public void BluetoothExit(){
        DisconnectBlueTooth();
        if(gameObject.active) Destroy(gameObject);
        _gameEngine.CameraMenuSwitcher("multiPlayer",0);
    }
   
    public void DisconnectBlueTooth()
    {
        bDisconnectedFlag = true;
        Network.Disconnect();
    }
   
    public void BTStopDataCommnuication(string tmp){
        bDisconnectedFlag = true;
    }
    
    
    // PeakSDK Back Key after Connected
	// Client -> Disconnect, Owner -> ...
    public void OnBluetoothDisconnected(){
        bDisconnectedFlag = true;
        // Leaving at state 3 keeps this object and returns to the lobby after a delay. WhereAmI
        // becomes 99, so a second disconnect takes the else branch and exits fully.
        if     ( WhereAmI == 1 || WhereAmI == 2) { BluetoothExit();}
        else if( WhereAmI == 3) { WhereAmI = 99; _multiPlayerController.MenuSwitcher("BackToLobbyWithDelay");}
        else                    { BluetoothExit();}
    }
    
    /// <summary>
    /// Makes the same choices as OnBluetoothDisconnected but does not call Network.Disconnect.
    /// </summary>
    public void OnBluetoothDisconnectedUNITY_PC(){
        bDisconnectedFlag = true;
        if     ( WhereAmI == 1 || WhereAmI == 2) { 
			if(gameObject.active) Destroy(gameObject);
			_gameEngine.CameraMenuSwitcher("multiPlayer",0);
		}
        else if( WhereAmI == 3) { WhereAmI = 99; _multiPlayerController.MenuSwitcher("BackToLobbyWithDelay");}
        else                    { 
			if(gameObject.active) Destroy(gameObject);
			_gameEngine.CameraMenuSwitcher("multiPlayer",0);
		}
    }
    
	
    ///////////////////////////////////////////////////
    /// BT Functions
    ///////////////////////////////////////////////////
    // To Owner
    public void BTcreateRoom(byte id){
        GameInfo.blueToothList.UserName     =  GameInfo.myGameData.name;
        // Fixed room number 100; the owner counts as the first player.
        GameInfo.blueToothList.roomNo       =  100;
        GameInfo.blueToothList.playerNo     =  1; 
        GameInfo.blueToothList.trackId      =  id; 
        GameInfo.blueToothList.roomStatus   =  0;
        
		GameInfo.bt_Owner = true;
		
		// 2. Create a information of Owner [Owner's IP address is virtaul, "0.0.0.0"];
		// 3. Only Owner have a own space for Visitor information
		GameInfo.strNewUserName[0]      = GameInfo.myGameData.name;
		GameInfo.strNewIPAddress[0]     = "0.0.0.0";
		myVirtualIP = "0.0.0.0";
		GameInfo.iNewUserStatus[0]      = 1;
		
		BTOwnerExit = 0;
        // Broadcast at once; visitors that join later ask for it through BTINeedOwnerInformation.
        BTsendOwnerInformation();
        
        WhereAmI = 2;
	} 
    
    public void BTsendOwnerInformation(){
     // Owner send One's Information to visitor 
        if(GameInfo.bt_Owner){
            // Only the version divided by 100 is compared, so 1234 and 1299 both give 12 and count
            // as matching.
            int SverVersion = GameInfo.gameVersion/100;
            
            // Ten fields in order: name, room, player count, track, room status, owner flag, owner
            // status, owner ID, BTOwnerExit and version. Concatenating the bool gives "True" or
            // "False".
            string str = GameInfo.blueToothList.UserName + "|" + GameInfo.blueToothList.roomNo.ToString() + "|";
            str = str + GameInfo.blueToothList.playerNo.ToString()  + "|" + GameInfo.blueToothList.trackId.ToString()  + "|";
            str = str + GameInfo.blueToothList.roomStatus.ToString()  + "|" + GameInfo.bt_Owner + "|" + GameInfo.iNewUserStatus[0].ToString() + "|";
			str = str + GameInfo.strNewIPAddress[0] + "|" + BTOwnerExit.ToString() + "|" + SverVersion.ToString();
            
            BTsendDataManager(gameObject.name, "BTOwnerInformation", str, true);
        }
    }
    
    public byte BTWhereIsOwner(){
            return BTOwnerExit; // 0:visitor can see Owner
    }
    
    
	//1. Client의 BT초기 VirtualIP를 이용 Server에서 위치를 찾는다.
    
	//2. Sever에서 해당 IP위치를 찾아서 바로 전송한다. visitorIP가 null이면.... , 만약, 옮긴 곳의 IP이면..  NULL
	[RPC]
	void BTOwnerInformation(string OwnerInf){
    // Receive Owner Information
    
        string[] splitString = OwnerInf.ToString().Split("|"[0]);        
        
        // Messages with fewer than ten fields are ignored entirely.
        if(splitString.Length >= 10)
        {
            GameInfo.blueToothList.UserName      =  splitString[0];
            GameInfo.blueToothList.roomNo        =  System.Convert.ToInt32(splitString[1]);
            GameInfo.blueToothList.playerNo      =  System.Convert.ToInt32(splitString[2]);
            GameInfo.blueToothList.trackId       =  (byte)System.Convert.ToInt32(splitString[3]);
            GameInfo.blueToothList.roomStatus    =  (byte)System.Convert.ToInt32(splitString[4]);
                    
            // Only owners send this message, so field 5 reads "True" and a visitor's startGameRoom
            // becomes true.
            if(splitString[5] == "True" || splitString[5] == "true")    {GameInfo.blueToothList.startGameRoom  =  true;}
            else                                                        {GameInfo.blueToothList.startGameRoom  =  false;}
                    
            GameInfo.strNewUserName[0]   =  splitString[0];   
            GameInfo.iNewUserStatus[0]   =  (byte)System.Convert.ToInt32(splitString[6]);  
            
			GameInfo.strNewIPAddress[0]  = splitString[7];
            BTOwnerExit                  = (byte)System.Convert.ToInt32(splitString[8]); 

			// Check Version between server and client
			if(GameInfo.gameVersion/100 != System.Convert.ToInt32(splitString[9]))
            {
                // Only recorded here; the version screen is shown once the roster arrives in
                // BTGatheringBasicUserInf.
                bVersionDifferent = true;
            }
       	}
        
    }
    
	//Client가 최초 Join될 후 Owner의 Information을 필요로 할 때, 매우 중요한 부분, 송수신의 Sequence가 중요
	//Joinchannel 한 후 Owner에게 보리는 함수
    public void BTINeedOwnerInformation(){
       // Visitors only. The payload is a single space, because the receiver ignores its argument.
       if(!GameInfo.bt_Owner && gameObject.name != null && gameObject.name != string.Empty)
	   {
			BTsendDataManager(gameObject.name, "BTIWillSendOwnerInformation", " ", true);
	   }
    }

	[RPC]
    public void BTIWillSendOwnerInformation(string dummy){
    // Client Receive does not matter
		BTsendOwnerInformation();
	}

   

    // Visitor get in room
    public void BTWhoAmI(){// For Client only ....
        if(!GameInfo.bt_Owner){
            string MyInf= GameInfo.myGameData.name; 
            MyInf = MyInf + "|" + "1";

			// Virtual IP
			int ip = UnityEngine.Random.Range(1,10000);
			string strIP = "0.0.0." + ip.ToString();
            MyInf = MyInf + "|" + strIP; 
			myVirtualIP = strIP;			
            
			// Payload "name|1|virtualIP".
			BTsendDataManager(gameObject.name, "BTIWillSendMyInformation", MyInf, true);
			
            WhereAmI = 2;
			
			_effectSounds.AudioPlayer("effect", 24);
		} 
	}
	 
    [RPC]
    void BTIWillSendMyInformation(string MyInf){ // For Visitor
	// MyInf = UserName | Status
		_effectSounds.AudioPlayer("effect", 24);
		if(GameInfo.bt_Owner){
		    string[] splitString = MyInf.ToString().Split("|"[0]);        
        
		    // A visitor is added only while there are fewer than four players; the roster is
		    // rebroadcast either way.
		    if(splitString.Length >= 3 && GameInfo.blueToothList.playerNo<4){
		        // The new visitor takes slot playerNo, the next free slot.
		        GameInfo.strNewUserName[GameInfo.blueToothList.playerNo]   =  splitString[0];
		        GameInfo.iNewUserStatus[GameInfo.blueToothList.playerNo]   =  (byte)System.Convert.ToInt32(splitString[1]);

				// Check already exist IP Address & change to new One's IP
				bool setupOneIP = true;
				// On a clash with an occupied slot, the owner draws IDs from 10001 to 99999,
				// outside the visitor range. It makes up to 1000 tries until it finds one not held
				// by any occupied slot.
				for(int i=0; i<GameInfo.blueToothList.playerNo; i++){
					if(splitString[2] == GameInfo.strNewIPAddress[i]){
						setupOneIP = false;

						bool existSameIp = true;
						for(int cycle=0; cycle<1000; cycle++){
							existSameIp = true;
							int ip = UnityEngine.Random.Range(10001,100000);
							string strIP = "0.0.0." + ip.ToString();

							for(int j=0; j<GameInfo.blueToothList.playerNo; j++){
								if(strIP == GameInfo.strNewIPAddress[j]){
									existSameIp = false;
								}
							}
							
							if(existSameIp) {
								 GameInfo.strNewIPAddress[GameInfo.blueToothList.playerNo]   =  strIP;
								
								string str = splitString[2] + "|" + strIP;
								
								// Sends "oldID|newID"; only the peer whose myVirtualIP equals the
								// old ID adopts the new one.
								BTsendDataManager(gameObject.name, "HaveToChangeIP", str, true);
								// Setting i to playerNo also ends the outer loop after the break.
								i = GameInfo.blueToothList.playerNo;
								break;
							} 
						}
					}
				}
				if(setupOneIP)
		        GameInfo.strNewIPAddress[GameInfo.blueToothList.playerNo]   =  splitString[2];
				GameInfo.blueToothList.playerNo++;
		    }
         
        
        
        
		    string sendStr = null;
		    sendStr = GameInfo.blueToothList.playerNo.ToString() + "|";
		    for(int i=0; i<GameInfo.blueToothList.playerNo && i < 4; i++){
		        sendStr = sendStr + GameInfo.strNewUserName[i] + "|";
		        sendStr = sendStr + GameInfo.iNewUserStatus[i] + "|";
				sendStr = sendStr + GameInfo.strNewIPAddress[i] + "|";
		    }
		  
			BTsendDataManager(gameObject.name, "BTGatheringBasicUserInf", sendStr, true);
		}
    }



    [RPC]
    void BTGatheringBasicUserInf(string basicInf){
		// UserName | Status (Multiple by numbers of Player)
        int readPos=0;  
        
       	string[] splitString = basicInf.ToString().Split("|"[0]);        
		if(splitString.Length >= 1){
          	GameInfo.blueToothList.playerNo      =  System.Convert.ToInt32(splitString[0]);
        }
        // Fields after the count cycle through name, status and ID, and readPos moves to the next
        // slot after each ID. The empty field after the trailing "|" stops the loop.
        for(int i=1; i<splitString.Length; i++ ){
        	if(splitString[i] == string.Empty) break;
            if(i % 3 == 1)      {GameInfo.strNewUserName[readPos]     =  splitString[i];}
            else if(i % 3 == 2) {GameInfo.iNewUserStatus[readPos]     =  (byte)System.Convert.ToInt32(splitString[i]);}
			else 				{GameInfo.strNewIPAddress[readPos]	  =  splitString[i]; readPos++;}
		} 
		// A version mismatch recorded by BTOwnerInformation switches to the version screen after
		// the roster has been stored.
		if(bVersionDifferent){ _multiPlayerController.MenuSwitcher("defferentVersion"); return;}
    }
    
	[RPC]// Send from Owner to Client
	void HaveToChangeIP(string myIP){
		string[] splitString = myIP.ToString().Split("|"[0]);        
        
       	if(splitString.Length >= 2){
			if(myVirtualIP == splitString[0])
	          	myVirtualIP      =  splitString[1];
	    }
	}

    //Visitor wants to go other room
    //Owner wants to delete room
    // szFlag = 0 : visitor delete, 1 : Owner delete
    public void BTcancelRoom(string szFlag){
        // The owner broadcasts the clear and drops its room whatever the flag says.
        if(GameInfo.bt_Owner){// from Owner for all visitors                
				BTOwnerExit = 1; 
				BTsendDataManager(gameObject.name, "BTsendOwnerInformationClear", szFlag, true);
				BTClearRoomInformation();
        }else if(szFlag == "0"){ // from Visitor for Owner
			// A leaving visitor sends its own ID, so the owner removes just that slot.
			BTsendDataManager(gameObject.name, "BTdeleteOnlyOneVisitor", myVirtualIP, true);
			_multiPlayerController.MenuSwitcher("backToLobby");
        }else if(szFlag == "1"){ // from Visitor for Owner
			BTOwnerExit = 1; 
			BTsendDataManager(gameObject.name, "BTsendOwnerInformationClear", szFlag, true);
			BTClearRoomInformation();
        }
		// The ID is reset in every branch, so rejoining draws a new one.
		myVirtualIP = "0.0.0.-1";
    } 
    
    [RPC]
    void BTsendOwnerInformationClear(string szFlag){
	// clear OwnerInformation Data 
        _effectSounds.AudioPlayer("effect", 24);
		
		// "0" sends visitors back to the lobby at once. "1" switches to the delayed return only
		// when iNewNoAttandedPlayer is above 0.
		if(szFlag == "0"){
			_multiPlayerController.MenuSwitcher("backToLobby");	
		}else if(szFlag == "1"){
			if(GameInfo.iNewNoAttandedPlayer > 0){
				_multiPlayerController.MenuSwitcher("BackToLobbyWithDelay");
			}


			BTOwnerExit = 1; 
		}
		
        BTClearRoomInformation();
	}
    /// <summary>
    /// Empties the four name slots, sets the IDs to "0.0.0.-1" and drops ownership; user statuses
    /// are left as they are.
    /// </summary>
    private void BTClearRoomInformation(){
		GameInfo.iNewNoAttandedPlayer = 0;
	
		GameInfo.blueToothList.UserName     =  string.Empty;
        GameInfo.blueToothList.roomNo       =  0;
        GameInfo.blueToothList.playerNo     =  0; 
        GameInfo.blueToothList.trackId      =  0; 
        GameInfo.blueToothList.roomStatus   =  0;
 		GameInfo.bt_Owner = false;
		for(int i=0;i<4;i++)
		{
            GameInfo.strNewUserName[i]	= string.Empty; // Owner,... user are set by NetworkView IP
			GameInfo.strNewIPAddress[i] = "0.0.0.-1";									
		}
		
    }
    
    // Delete a visitor in the chunk
    [RPC]
	// 나간 애를 지워줌, 중간부터는 눌러줌.
	// From visitor to Owner
    void BTdeleteOnlyOneVisitor(string visitorIP){
        int i=0;  
  		_effectSounds.AudioPlayer("effect", 24);
        
        // For example, with playerNo 3, removing slot 1 copies slot 2 into slot 1, blanks slot 2
        // and leaves playerNo at 2. An unknown ID changes nothing.
        for(;i<GameInfo.blueToothList.playerNo;i++){
            if(GameInfo.strNewIPAddress[i] == visitorIP){
                for(; i<GameInfo.blueToothList.playerNo-1; i++){
                    GameInfo.strNewUserName[i]  = GameInfo.strNewUserName[i+1];
                    GameInfo.strNewIPAddress[i] = GameInfo.strNewIPAddress[i+1];
                    GameInfo.iNewUserStatus[i]  = GameInfo.iNewUserStatus[i+1];
                }
                GameInfo.strNewUserName[i]         =  string.Empty;
				GameInfo.strNewIPAddress[i] = "0.0.0.-1";
                GameInfo.iNewUserStatus[i] = 0;
                if(GameInfo.blueToothList.playerNo>0) GameInfo.blueToothList.playerNo--;
                break;
            }
        }        
    }
     
    
    
    
     ///////////////////////////////////////////////////
    /// Get system data functions
    ///////////////////////////////////////////////////
     public int BTgetRoomNo(){
        return GameInfo.blueToothList.roomNo;
    }
    
    public int BTgetTrackId(){
        return GameInfo.blueToothList.trackId;
    }
    
    public byte BTgetGameStatus(){
        return GameInfo.blueToothList.roomStatus;
    }      
    
    public bool BTgetGameRoomStart(){                       
        // The owner always gets true.
        if(GameInfo.blueToothList.startGameRoom || GameInfo.bt_Owner){ return true;}
        else                                                          { return false;}
    }       
    
    public  bool BTgetStartGameSignal(){                    
    // if Client received start Msg(from Owner), start game   
        return GameInfo.blueToothList.startGameSignal;
    }

     ///////////////////////////////////////////////////
    /// Set system data functions
    ///////////////////////////////////////////////////
    public void BTsetRoomNo(int roomno)                 {GameInfo.blueToothList.roomNo = roomno;}
    
    /// <summary>
    /// Writes GameInfo.trackId, not the room's trackId. The byte cast wraps values above 255, so
    /// 260 becomes 4.
    /// </summary>
    public void BTsetTrackId(int trackid)               {GameInfo.trackId = (byte)trackid;}
   
    public void BTsetGameStatus(int roomStatus){
        // Any value other than 1 is stored as 0.
        if(roomStatus == 1) { GameInfo.blueToothList.roomStatus = 1;}
        else {GameInfo.blueToothList.roomStatus = 0;}
    }
    public void BTsetGameRoomStart(bool startGameRoom)  {GameInfo.blueToothList.startGameRoom = startGameRoom;}
        
    public void BTsetStartGameSignal(bool startGameSignal) {GameInfo.blueToothList.startGameSignal = startGameSignal;} // real start Msg from Owner       
        
    public void BTsetNoConnectedPlayer(int number)      {GameInfo.blueToothList.playerNo = number;}
        
	public int BTcheckIsOwner(){
		if(GameInfo.bt_Owner) return 1;
		else				 return 0;
	} 
	
    public string BTmyVirtualIP(){
        return myVirtualIP;
    }
    
	/////////
    public void BTclearAllData(){
		// Clears to null, unlike the empty strings and "0.0.0.-1" that BTClearRoomInformation
		// uses.
		GameInfo.iNewNoAttandedPlayer = 0;
		for(int i=0;i<4; i++){
			GameInfo.strNewFrogInitData[i]  = null;
			GameInfo.strNewIPAddress[i] = null;
			GameInfo.strNewUserName[i]   = null;        
			GameInfo.iNewSkin[i]        = 0;
			GameInfo.iNewModel[i]       = 0;
			GameInfo.iNewLane[i]     	= 0;
			GameInfo.iNewMine[i]       = false;
			GameInfo.iNewUserStatus[i]  = 0;
		}        
		
		GameInfo.blueToothList.UserName     =  null;
        GameInfo.blueToothList.roomNo       =  0;
        GameInfo.blueToothList.playerNo     =  0; 
        GameInfo.blueToothList.trackId      =  0; 
        GameInfo.blueToothList.roomStatus   =  0;
		
        GameInfo.blueToothList.startGameRoom   =  false;                                  
        GameInfo.blueToothList.startGameSignal =  false;
    }
    
    public void SetWhereAmI(byte where){
        WhereAmI = where;
    }
    
    public byte getWhereAmI(){
        return WhereAmI;
    }
	 
    /// <summary>
    /// Sends only when bDisconnectedFlag is false and a Unity network connection exists; otherwise
    /// the call is silently dropped. Buffered RPCs in groups 0 and 1 are removed before each send.
    /// The call goes through this object's networkView to RPCMode.Others, so the sender never runs
    /// it.
    /// </summary>
    public void BTsendDataManager(string obj, string funName, string sndData, bool confidence){
		// 서버가 없는 상태에서 BTsendDataManager의 networkView를 사용하지 못한다.
		if(!this.bDisconnectedFlag){
			if(Network.peerType != NetworkPeerType.Disconnected){
				Network.RemoveRPCsInGroup(0) ;
				Network.RemoveRPCsInGroup(1) ;
				networkView.RPC(funName, RPCMode.Others, sndData);
			 }
	 	}
    }
    
    
    /// <summary>
    /// Starts a session the same way OnBluetoothConnected does.
    /// </summary>
    public void localOnBluetoothConnected(int i){
        StartNewSession();
    }
       
    /// <summary>
    /// Set by BTOwnerInformation and checked in BTGatheringBasicUserInf.
    /// </summary>
    private bool bVersionDifferent = false;
    /// <summary>
    /// Disconnects on quit, which also blocks any further sends.
    /// </summary>
    void OnApplicationQuit(){
		DisconnectBlueTooth();
	}   
}
