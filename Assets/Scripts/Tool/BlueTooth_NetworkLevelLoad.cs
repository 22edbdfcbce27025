/*
 * Runs the multiplayer race handshake over BlueToothEntry's message channel. Most senders build a
 * '|'-delimited string, pass it with a method name to BTsendDataManager for delivery to peers, and
 * then call the same RPC method locally, so sender and receivers run one parsing path. The start
 * chain runs BTstartMultiPlayer, then BTstartMultiGame, then BTcheckTimingServerClient, where
 * every device broadcasts its own frog record. BTcallCheckTimingServerClient collects those
 * records in GameInfo.strNewFrogInitData until the expected count arrives, then assigns lanes, and
 * the owner broadcasts the combined data to BTcallStartGameEngineMultiplayer, which fills the
 * per-slot GameInfo arrays and starts the game UI. Later methods sync ready statuses, the
 * countdown, pre-race readiness and finishing order, all kept in static GameInfo fields capped at
 * four slots.
 */
using UnityEngine;
using System;

public class BlueTooth_NetworkLevelLoad : MonoBehaviour 
{
    private BlueToothEntry _BlueToothEntry;
    private GameEngine     _gameEngine;
    /// <summary>
    /// Set only in SyncTimeBeforeRace, so that method must run on a device before
    /// RPC_SyncTimerClient arrives there.
    /// </summary>
    private RaceStart      _raceStart;
    
    // Use this for initialization
    void Start () 
    {
        _BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent( typeof( BlueToothEntry ) ) as BlueToothEntry;
        
        GameObject goEngine = GameObject.Find("_GameEngine");
        _gameEngine = goEngine.GetComponent( typeof( GameEngine ) ) as GameEngine;
    }
    
    public void BTclickedStartButton()
    {
        GameInfo.RaceMode = GameInfo.RaceModes.multiPlayer;
        GameInfo.MultiPlayerMode = GameInfo.MultiPlayerModes.blueTooth;
        if( GameInfo.bt_Owner == true )
        {
            // Marks each joined slot, up to four, as status 2, while unused slots keep their old
            // values. All four values are always sent; with playerNo 2 the buffer becomes
            // "2|2|a|b", where a and b are the old values.
            for( int i=0; i<GameInfo.blueToothList.playerNo && i < 4; i++ )
                GameInfo.iNewUserStatus[i] = 2;
                
            string recvBuffer = null;
            recvBuffer = GameInfo.iNewUserStatus[0] + "|" + GameInfo.iNewUserStatus[1] + "|" + GameInfo.iNewUserStatus[2] + "|" + GameInfo.iNewUserStatus[3];
            
            _BlueToothEntry.BTsendDataManager( this.gameObject.name, "BTReadyToRace", recvBuffer, true );
            
            BTReadyToRace( recvBuffer );
        }
    }
    
    [RPC]
    private void BTReadyToRace( string  userStatus )
    {
        // "|"[0] is the char '|', the Split overload used throughout this class.
        string[] userStatusInf = userStatus.ToString().Split("|"[0]);
            
        for( int i=0; i<userStatusInf.Length && i < 4; i++)
        {
            // Each value is truncated to a byte, and a message with fewer than four fields leaves
            // the remaining slots unchanged.
            GameInfo.iNewUserStatus[i] = (byte)Convert.ToInt32( userStatusInf[i] );
        }
        
        _BlueToothEntry.BTsetStartGameSignal(true);
    }
    
    public void BTstartMultiPlayer()
    {
        GameInfo.blueToothList.roomStatus = 1;

        if( GameInfo.bt_Owner == true )
        {
            // The integer Random.Range excludes the upper bound, so the index falls between 0 and
            // skyBoxes.Length-1.
            int randSkyBoxVal = UnityEngine.Random.Range(0, _gameEngine.skyBoxes.Length);
            GameInfo.skyBox = randSkyBoxVal;
            
            // The payload is "playerCount|skyIndex", for example "3|1", so every device uses the
            // owner's sky choice.
            string recvBuffer = GameInfo.blueToothList.playerNo.ToString()
                               + "|"
                               + randSkyBoxVal;
               
            _BlueToothEntry.BTsendDataManager( this.gameObject.name, "BTstartMultiGame", recvBuffer, true );
            
            BTstartMultiGame( recvBuffer );
        }
    }
    
    [RPC]
    private void BTstartMultiGame( string str )
    {
        string[] inf = str.ToString().Split("|"[0]);
        // Messages with fewer than two fields are ignored and the handshake stops on that device.
        if( inf.Length >= 2)
            BTcheckTimingServerClient(Convert.ToInt32(inf[0]), Convert.ToInt32(inf[1]));
    }

    
    private void BTcheckTimingServerClient( int noConnectedPlayer, int skyno)
    {
        GameInfo.skyBox = skyno;
        string recvBuffer = null;
        // Every device sends "count|virtualIP|name|skin|model" with no owner check, so each peer
        // gathers one record per device.
        recvBuffer = noConnectedPlayer.ToString()
                     + "|"
                     + _BlueToothEntry.BTmyVirtualIP()
                     + "|"
                     + GameInfo.myGameData.name 
                     + "|"
                     + GameInfo.myGameData.skin.ToString()
                     + "|"
                     + GameInfo.myGameData.model.ToString();
     
        _BlueToothEntry.BTsendDataManager( this.gameObject.name, "BTcallCheckTimingServerClient", recvBuffer, true );
        
        BTcallCheckTimingServerClient( recvBuffer );
    }
    
    [RPC]
    private void BTcallCheckTimingServerClient( string recvBuffer )
    {
        string initStats = null;
        int[] inittedLane   = new int[4];

        string[] inf = recvBuffer.ToString().Split("|"[0]);
        int noConnectedPlayer = Convert.ToInt32(inf[0]);
        
        string main_tmp = null;
        // Drops the leading count and rejoins the remaining fields with '|', leaving
        // "virtualIP|name|skin|model". If the message has only one field, main_tmp stays null.
        for (int j = 1; j < inf.Length; j++)
        {
             main_tmp += inf[j];
            
             if (j < inf.Length-1)
                 main_tmp += "|";
            
        }
        
        recvBuffer = main_tmp;
        
        // Stores the record in the next free slot only while fewer than four slots are filled and
        // fewer than the expected count, so records arriving after the count is reached are not
        // stored.
        if ( GameInfo.iNewNoAttandedPlayer < 4 && GameInfo.iNewNoAttandedPlayer < noConnectedPlayer )
        {
        	GameInfo.strNewFrogInitData[GameInfo.iNewNoAttandedPlayer++] = recvBuffer; //To save received frog information
        }
        // Runs on every device once the count is reached. Each device draws its own lanes, but
        // only the owner's combined data is broadcast by BTstartGameEngineMultiplayer.
        if (GameInfo.iNewNoAttandedPlayer >= noConnectedPlayer && GameInfo.iNewNoAttandedPlayer <= 4) //To check all players are entered
    	{
 	    	for ( int i=0; i<noConnectedPlayer && i<4; i++ )
            {
                inittedLane[i] = _gameEngine.GetRaceLane(100);
            }
            
            // Checks pairs for the same lane and only logs when two match; the lanes are not
            // redrawn.
            for ( int i=0; i<noConnectedPlayer && i < 4; i++ )
            {
                for ( int j=i+1; j<noConnectedPlayer && j<4; j++ )
                {
                    if ( inittedLane[i] == inittedLane[j] ) 
    	            {
                        Debug.Log( "======================================================" );
                        Debug.Log( "ERROR ERROR ERROR ERROR assign line information" );
                        Debug.Log( "======================================================" );
    	            }
                }
            }
            
            // Appends each slot's lane, making five fields per player, and separates players with
            // '>', for example "ipA|nameA|1|0|2>ipB|nameB|0|1|3".
            for ( int i=0; i<noConnectedPlayer && i < 4; i++ )
            {
                      initStats += GameInfo.strNewFrogInitData[i] 
                                 + "|"
                                 + inittedLane[i].ToString();
                                 
                      if ((i+1)<noConnectedPlayer && (i+1)<4)
                          initStats += ">";
            }
            
            BTstartGameEngineMultiplayer(noConnectedPlayer, initStats);
        }
    }

    private void BTstartGameEngineMultiplayer(int noPlayer, string totalFrogInitData)
    {
        if( GameInfo.bt_Owner == true )
        {
            // The player count is prefixed again, giving "2|ipA|nameA|1|0|2>ipB|...", which the
            // receiver strips before splitting on '>'.
            string sendBuffer = noPlayer.ToString()
                              + "|"
                              + totalFrogInitData;
        
            _BlueToothEntry.BTsendDataManager( this.gameObject.name, "BTcallStartGameEngineMultiplayer", sendBuffer, true );
            
            BTcallStartGameEngineMultiplayer( sendBuffer );
        }
    }
    
    [RPC]
    private void BTcallStartGameEngineMultiplayer(string totalFrogInitData)
    {
        string[] inf = totalFrogInitData.ToString().Split("|"[0]);
        int noPlayer = Convert.ToInt32(inf[0]);
        
        string main_tmp = null;
        // Rejoins everything after the count, so the '>'-separated player records come back
        // exactly as the owner built them.
        for (int j = 1; j < inf.Length; j++)
        {
             main_tmp += inf[j];
            
             if (j < inf.Length-1)
                 main_tmp += "|";
            
        }
        
        totalFrogInitData = main_tmp;
        string[] inform = totalFrogInitData.ToString().Split(">"[0]);
        
        
	    for ( int k=0; k<noPlayer && k < 4 && k < inform.Length; k++ )
        {
    	    string[] usInit = inform[k].ToString().Split("|"[0]);
    	    // Reset first, so a record without exactly five fields leaves the slot marked as not
    	    // local and keeps that slot's other arrays as they were.
    	    GameInfo.iNewMine[k] = false;
            
    	    if (usInit.Length == 5) 
    	    {
    	        // The local player's slot is found by matching this device's virtual IP with the
    	        // record's first field.
    	        if (_BlueToothEntry.BTmyVirtualIP() == usInit[0])
    		        GameInfo.iNewMine[k] = true;
    	        else
    		        GameInfo.iNewMine[k] = false;
    		    
    		    GameInfo.strNewIPAddress[k] = usInit[0];
                GameInfo.strNewUserName[k] = usInit[1];
    	        GameInfo.iNewSkin[k]  = (byte)Convert.ToInt32(usInit[2]);
    	        GameInfo.iNewModel[k] = (byte)Convert.ToInt32(usInit[3]);
    	        GameInfo.iNewLane[k]  = (byte)Convert.ToInt32(usInit[4]);
    		    GameInfo.iNewUserStatus[k] = 2;
                
    	    }
        }

        // SetWhereAmI(3) is called before InstallGameUIStuffs, so BlueToothEntry is switched first
        // and the game UI is installed second.
        _BlueToothEntry.SetWhereAmI( 3 );
        
        _gameEngine.InstallGameUIStuffs();            //request GameEngine to show UI stuffs
    }

    public int BTgetPlayerNum(){
        return GameInfo.blueToothList.playerNo;
    }

    public void BTsendUserStatus( byte userId, byte userStatus )
    {
        string sendBuffer = null;
        
        // The local array is set directly because, unlike the handshake senders, this method does
        // not call the RPC locally.
        GameInfo.iNewUserStatus[userId] = userStatus;
        
        // Once any player has attended, a third field carries the inGame flag ("1|2|1"); before
        // that, only "userId|status" is sent. The receiver accepts both forms.
        if (GameInfo.iNewNoAttandedPlayer > 0 )
        {
            if (GameInfo.gamePlayers[userId].inGame == true)
            {
                sendBuffer = userId.ToString()
                             + "|"
                             + userStatus.ToString()
                             + "|1";
            }else
            {
                sendBuffer = userId.ToString()
                             + "|"
                             + userStatus.ToString()
                             + "|0";
            }
        }else
        {
                sendBuffer = userId.ToString()
                             + "|"
                             + userStatus.ToString();
        }
        
        _BlueToothEntry.BTsendDataManager( this.gameObject.name, "BTRPC_sendUserStatus", sendBuffer, true );
    }
    
    
    [RPC]
    private void BTRPC_sendUserStatus( string userStatusInf )
    {
        string[] inf = userStatusInf.ToString().Split("|"[0]);
        
        if ( inf.Length >= 3 )
        {
            //split("|") --> "userId|userStatus|InGameOrNot"  ( ready, ready =1|1|1 )
            int userId = int.Parse(inf[0]);
            // Out-of-range ids are dropped before indexing either array.
            if ( userId < 0 || userId >= GameInfo.iNewUserStatus.Length || userId >= GameInfo.gamePlayers.Length )
                return;
            GameInfo.iNewUserStatus[userId] = (byte)int.Parse(inf[1]);
            // Any flag value other than 1 clears inGame.
            if (int.Parse(inf[2]) == 1)
            {
                GameInfo.gamePlayers[userId].inGame = true;
            }
            else
                GameInfo.gamePlayers[userId].inGame = false;
        }
        else
        if ( inf.Length == 2 )
        {
            int userId = int.Parse(inf[0]);
            if ( userId < 0 || userId >= GameInfo.iNewUserStatus.Length )
                return;
            GameInfo.iNewUserStatus[userId] = (byte)int.Parse(inf[1]);
            
        }
    }
    
    public void SyncTimer (int tm){
        //sends the timer info to all other players.
        if( GameInfo.bt_Owner == true )
        {
            // Only the owner broadcasts the countdown, and it does not call RPC_SyncTimerClient on
            // itself.
            _BlueToothEntry.BTsendDataManager( this.gameObject.name, "RPC_SyncTimerClient", tm.ToString(), true );
        }
       
    }

    [RPC]
    private void RPC_SyncTimerClient(string tm)
    {
        StartCoroutine(_raceStart.CountDownClient(int.Parse(tm)));
    }
    
    public void SyncTimeBeforeRace()
    {
        _BlueToothEntry.BTsendDataManager( this.gameObject.name, "RPC_SyncTimeBeforeRace", GameInfo.playerId.ToString(), true);
        
        RPC_SyncTimeBeforeRace(GameInfo.playerId.ToString());
        // The local RPC call runs before _raceStart is looked up. Because RPC_SyncTimeBeforeRace
        // does not use _raceStart, the order doesn't matter here.
        _raceStart = GameObject.Find("RaceStart(Clone)").GetComponent( typeof( RaceStart ) ) as RaceStart;
        
    }

    [RPC]
    void RPC_SyncTimeBeforeRace(string _id)
    {
        int id = int.Parse(_id);
        if (id < 0 || id >= GameInfo.MP_Sync.Length)
            return;

        // The ready count sums the first four MP_Sync entries and is compared with the number of
        // in-game players. With players 0 and 2 in game and MP_Sync {1,0,1,0}, 2 equals 2 and the
        // sync completes. Nothing here sets MP_SyncComplete back to false.
        GameInfo.MP_Sync[id] = 1;
        int readyPlay = 0;
        for (int i = 0; i < 4; i++)
        {
            readyPlay += GameInfo.MP_Sync[i];
        }

        int joinedGame = 0;
        for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
        {
            if (GameInfo.gamePlayers[i].inGame == true)
                joinedGame++;
        }

        if (readyPlay == joinedGame)
        {
            GameInfo.MP_SyncComplete = true;
        }

    }

    public void SyncRaceResult(int id)
    {
        if (GameInfo.bt_Owner == true)
        {
            // The owner appends the finisher, so rank_index is 0 for the first finisher, 1 for the
            // second, and so on.
            GameInfo.placing.Add(id);
            GameInfo.gamePlayers[id].finished = true;
            GameInfo.gamePlayers[id].record = GameInfo.GetResultTime();

            // The placing is <ID>|<ID>|<ID>|...
            string rs = string.Empty;
            for (int i = 0; i < GameInfo.placing.Count; i++)
            {
                if (i > 0) rs += "|";
                rs += GameInfo.placing[i];
            }

            int rank_index = GameInfo.placing.Count-1;
            
            int joinedGame = 0;
            for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
            {
                if (GameInfo.gamePlayers[i].inGame == true)
                    joinedGame++;
            }

            // The result is broadcast only when at least two players are in game, but the owner
            // always finishes locally.
            if (joinedGame >= 2)
            { 
                // The payload is "id=time=order". If player 2 finishes after player 0, it ends in
                // "=0|2".
                string rsPass = id.ToString() + "=" + GameInfo.gamePlayers[id].record + "=" + rs ;
                _BlueToothEntry.BTsendDataManager( this.gameObject.name, "RPC_SyncRaceResult", rsPass, true);
            }     
           
            FinishLine Fline = _gameEngine.finishLine.GetComponent(typeof(FinishLine)) as FinishLine;
            Fline.FinishRace(id, rank_index);
         
        }
    }

    [RPC]
    private void RPC_SyncRaceResult(string raceResult)
    {
        string[] rs1 = raceResult.ToString().Split("="[0]);        
        if (rs1.Length < 3)
            return;
        int id = int.Parse(rs1[0]);
        if (id < 0 || id >= GameInfo.gamePlayers.Length)
            return;
        string sTime = rs1[1];
        string[] rss = rs1[2].Split("|"[0]);
        GameInfo.gamePlayers[id].finished = true;
        GameInfo.gamePlayers[id].record = sTime;

        // The receiver replaces its placing list with the owner's order and skips out-of-range
        // ids, so its rank_index comes from that list.
        GameInfo.placing.Clear();
        for (int i = 0; i < rss.Length; i++)
        {
            int rank = int.Parse(rss[i]);
            if (rank < 0 || rank >= GameInfo.gamePlayers.Length)
                continue;
            GameInfo.placing.Add(rank);
        }

        int rank_index = GameInfo.placing.Count-1;
        FinishLine Fline = _gameEngine.finishLine.GetComponent(typeof(FinishLine)) as FinishLine;
        Fline.FinishRace(id, rank_index);
    }

    private void OnPlayerDisconnected(NetworkPlayer netPlayer)
    {
        Debug.Log("OnPlayerDisconnected --- Server destroying player");

        // Data communication stops first; then this player's buffered RPCs in group 0 and its
        // network-instantiated objects are removed.
        _BlueToothEntry.BTStopDataCommnuication( " " );

        Network.RemoveRPCs(netPlayer, 0);
        Network.DestroyPlayerObjects(netPlayer);
    }


    private void OnDisconnectedFromServer()
    {
        Debug.Log("OnDisconnectedFromServer --- Server destroying player");
        _BlueToothEntry.BTStopDataCommnuication( " " );
    }
}
