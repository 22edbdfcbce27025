/*
 * Lists, hosts and joins online rooms through Unity's legacy Network and MasterServer API, keeping
 * room and player state in static GameInfo fields. While doneTesting is false, FixedUpdate reruns
 * the NAT connection test. While not connected, it polls the master server so that
 * OLGlobalServerList holds one '|'-joined string per host. A host calls OLcreateRoom to open a
 * server and register it. Joiners connect with OLConnectHost, then OLWhoAmI and
 * INeedServerInformation start RPC exchanges in which the server fills the four player slots and
 * broadcasts them back. Start must run before the other methods, because it creates
 * GameInfo.OnLineServerList.
 */
using UnityEngine;

public class OnLine_MasterServer : MonoBehaviour
{
	
	private EffectSounds _effectSounds;
	
	private bool filterNATHosts;
	
	private bool probingPublicIP;
	
	private bool doneTesting;
	
	private double timer;
	
	/// <summary>
	/// Game type under which OLcreateRoom registers and OLgetListOfServer requests hosts, so only
	/// hosts registered under this same name are listed.
	/// </summary>
	private string gameName = "HopRace";
	
	int serverPort = 25002;
	
	/// <summary>
	/// Starts far in the past so the first OLgetListOfServer call sends a host list request at
	/// once, instead of waiting hostListRefreshTimeout seconds.
	/// </summary>
	double lastHostListRequest = -1000.0;
	
	double hostListRefreshTimeout = 5.0;
	
	private ConnectionTesterStatus natCapable = ConnectionTesterStatus.Undetermined;

	private string testMessage = "Undetermined NAT capabilities";
	
	/// <summary>
	/// Parallel to OLRunningOrNot. OLgetListOfServer builds each used entry as the host's
	/// registered name, player count, comment, port, NAT flag, address count and addresses, joined
	/// by '|'. For a host from OLcreateRoom this reads
	/// ip|user|roomNo|players|trackId|roomStatus|port|useNat|count|ip..., which is why
	/// OLassignNewRoomNo takes field 2 as the room number.
	/// </summary>
	private string[] OLGlobalServerList = new string[1000];
	
	private bool[] OLRunningOrNot = new bool[1000];
	
	private int OLGlobalNumServer;
	
	private int MaxGlobalServer = 1000;
	
	private string[] rtnServerlist;
	
	/// <summary>
	/// Counts OLgetListOfServer calls since the last request; at 25 or more, an empty poll clears
	/// the list.
	/// </summary>
	private int refreshServer;
	
	private bool refreshFlag;

	/// <summary>
	/// Set to 0 by OLcreateRoom and to 1 when the server cancels its room; read through
	/// GetOwnerExit.
	/// </summary>
	private byte OLOwnerExit = 1;
	
	private string myRealIP;
	
	private bool exitGameByMyself;
	
	private bool startClientSignalGameRoom;
	
	private MultiPlayerController _multiPlayerController;
	
	/// <summary>
	/// Runs one connection test before Start and logs whether the machine has a public address.
	/// </summary>
	private void Awake()
	{
		
		natCapable = Network.TestConnection(); 
		if(Network.HavePublicAddress()) 
		{ 
			Debug.Log("========== This machine has a public IP address");
		} else
		{
			Debug.Log("========== This machine has a private IP address");
		}
	}
	
	void Start()
	{
		GameObject gameEngine = GameObject.Find("_GameEngine");
		_multiPlayerController = gameEngine.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		_effectSounds = gameEngine.GetComponent(typeof(EffectSounds))as EffectSounds;
		
		// Master server and NAT facilitator both use the address from
		// MultiPlayerController.gameServer, on ports 16401 and 16402.
		MasterServer.ipAddress = _multiPlayerController.gameServer;
		MasterServer.port = 16401;
		Network.natFacilitatorIP = _multiPlayerController.gameServer;
        Network.natFacilitatorPort = 16402;
		
		
		// Creates the shared room record that most other methods read or write, so they depend on
		// Start having run first.
		GameInfo.OnLineServerList = new GameInfo.OnLineServer();
		GameInfo.OnLineServerList.startGameRoom = false;
		GameInfo.OnLineServerList.startGameSignal = false;
		
		OLGlobalNumServer = 0;
		for(int i = 0; i < MaxGlobalServer; i++)
		{
			OLGlobalServerList[i] = null;
			OLRunningOrNot[i] = false;
		}
	}
	
	void FixedUpdate()
	{
		// TestConnection is repeated each fixed step until one of its branches sets doneTesting.
		if(!doneTesting)
    	{
			TestConnection();
    	}
		
		// The host list is polled only while neither hosting nor joined.
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			OLgetListOfServer();
		}
	}
	
	private void OLgetListOfServer()
	{
		
		int i = 0, j = 0;
		
		// A fresh request goes out every hostListRefreshTimeout seconds (5). ClearHostList drops
		// the previous results, so PollHostList then returns only the new reply.
		if(Time.realtimeSinceStartup > lastHostListRequest + hostListRefreshTimeout) 
		{ 
			MasterServer.ClearHostList();
			MasterServer.RequestHostList(gameName); 
			lastHostListRequest = Time.realtimeSinceStartup;
			refreshServer = 0;
			refreshFlag = true;
		}
		
		refreshServer++;
		
		HostData[] data = MasterServer.PollHostList();
		
		// An empty poll right after a request may only mean the reply has not arrived, so the old
		// list is kept while refreshServer is below 25; from then on an empty poll clears it.
		if(data.Length == 0)
		{
			if(refreshServer < 25)
			{
				return ;
			}else
			{
				for(i = 0; i < MaxGlobalServer; i++)
					OLGlobalServerList[i] = null;
				OLGlobalNumServer = 0;
				return ;
			}
		}
		
		if(refreshFlag == true)
		{
			refreshFlag = false;
		}
		
		for(i = 0; i < MaxGlobalServer; i++)
		{
			OLRunningOrNot[i] = false;
		}
			
		i = 0;
		
		foreach (HostData element in data)
		{
            // When the NAT test found no punchthrough, hosts that need NAT are skipped.
            if (filterNATHosts && element.useNat)
                continue;

            string hostInfo;
			// The address part starts with the address count; for example, two addresses a and b
			// give "2|a|b".
			string strUserIP = element.ip.Length.ToString();
			for(j = 0; j < element.ip.Length; j++)
			{
				strUserIP = strUserIP+"|"+element.ip[j];
			}
			
			hostInfo = element.gameName + "|" 
						+ element.connectedPlayers.ToString() + "|" 
						+ element.comment + "|" 
						+ element.port.ToString() + "|" 
						+ element.useNat.ToString() + "|"
						+ strUserIP;
			// Only the registered name is split here. Its first field is compared with the first
			// field of each earlier entry to flag matching entries as running.
			string[] hostData = element.gameName.ToString().Split('|');
			
			for(j = 0; j < i && j < MaxGlobalServer; j++)
			{
				
				string[] existHostData = OLGlobalServerList[j].ToString().Split('|');
				if(hostData[0] == existHostData[0]) // Room number is same
				{
					OLRunningOrNot[j] = true;
				}
			}
			if(j == i)
			{
				// The check i+1 < MaxGlobalServer keeps at most 999 entries; further hosts are
				// dropped.
				if(i+1 < MaxGlobalServer)
				{
					OLGlobalServerList[i] = hostInfo;
					OLRunningOrNot[i++] = true;
				}
			}
		}
		OLGlobalNumServer = i;
		
		// Entries still flagged false are removed by shifting later entries one place left.
		// OLGlobalNumServer was already set to i above.
		for(j = 0; j < i; j++)
		{
			if(OLRunningOrNot[j] == false)
			{
				for(int k = j; k+1 < i; k++)
				{
					OLGlobalServerList[k] = OLGlobalServerList[k+1];
					OLRunningOrNot[k] = OLRunningOrNot[k+1];
				}
			}
		}
		
	}
	
	public void OLcreateRoom(byte id)
	{
		// Clears the previous room first so stale player slots do not carry over into the new
		// room.
		OLClearRoomInformation();
		
		string myIP = Network.player.ipAddress.ToString();
		
		GameInfo.OnLineServerList.serverIP = myIP;
		GameInfo.OnLineServerList.serverUserName = GameInfo.myGameData.onlineId;
		GameInfo.OnLineServerList.roomNo = OLassignNewRoomNo();
		GameInfo.OnLineServerList.playerNo = 1;
		GameInfo.OnLineServerList.trackId = id;
		GameInfo.OnLineServerList.roomStatus = 0;
		
		string serverName = myIP + "|"
							+GameInfo.OnLineServerList.serverUserName + "|"
							+GameInfo.OnLineServerList.roomNo.ToString();
		
		string roomInf = GameInfo.OnLineServerList.trackId.ToString() + "|"
							+GameInfo.OnLineServerList.roomStatus.ToString();
		
		// Three connections plus the host give the four player slots used in GameInfo.
		Network.InitializeServer(3, serverPort);
		
		MasterServer.updateRate = 3;
		
		// The name carries ip|user|roomNo and the comment trackId|roomStatus; OLgetListOfServer
		// and OLassignNewRoomNo read these back by position.
		MasterServer.RegisterHost(gameName, serverName, roomInf);
		
		// Slot 0 holds the host; OLIWillSendMyInformation places joiners from slot 1 on.
		GameInfo.strNewUserName[0] = GameInfo.myGameData.onlineId;
		GameInfo.strNewIPAddress[0] = myIP;
		myRealIP = myIP;
		GameInfo.iNewUserStatus[0] = 1;
		GameInfo.iNewPoint[0] = GameInfo.onlinePoint;
		OLOwnerExit = 0;
		SetExitGameByMyself(false);
	}
	
	public void INeedServerInformation()
	{
		if(Network.isServer == false)
		{
			// Sent only from a client. The server answers through IWillSendServerInformation,
			// which calls OLgetServerInformation.
			OLsendDataManager(gameObject.name, "IWillSendServerInformation", "  ", true);
		}
	}
	
	[RPC]
	void IWillSendServerInformation(string dummy)
	{
		OLgetServerInformation();
	}
	
	public void OLgetServerInformation()
	{
		if(Network.isServer)
		{
			// Only the hundreds part of the version is sent; for example, 123 becomes 1, so
			// versions differing only in the last two digits count as equal.
			int ver = GameInfo.gameVersion/100;
			string sInf;
			
			// Nine fields in a fixed order: user, roomNo, playerNo, trackId, roomStatus, isServer,
			// slot 0 status, slot 0 IP, version. OLOwnerInformation reads them by index.
			sInf = GameInfo.OnLineServerList.serverUserName +"|"
				 + GameInfo.OnLineServerList.roomNo.ToString()+"|";
			sInf = sInf + GameInfo.OnLineServerList.playerNo.ToString()+"|"
				 + GameInfo.OnLineServerList.trackId.ToString()+"|";
			sInf = sInf + GameInfo.OnLineServerList.roomStatus.ToString()+"|"
				 + Network.isServer.ToString()+"|"
				 + GameInfo.iNewUserStatus[0].ToString()+"|";
			sInf = sInf + GameInfo.strNewIPAddress[0]+"|"
				 + ver.ToString();
			
			OLsendDataManager(gameObject.name, "OLOwnerInformation", sInf, true);
		}		
	}
	[RPC]
	void OLOwnerInformation(string OwnerInf)
	{
		string[] strInf = OwnerInf.ToString().Split('|');
		
		// Shorter messages are ignored. A non-numeric value in a numeric field makes
		// Convert.ToInt32 throw.
		if(strInf.Length >= 9)
		{
			
			GameInfo.OnLineServerList.serverUserName = strInf[0];
			GameInfo.OnLineServerList.roomNo = System.Convert.ToInt32(strInf[1]);
			GameInfo.OnLineServerList.playerNo = System.Convert.ToInt32(strInf[2]);
			GameInfo.OnLineServerList.trackId = (byte)System.Convert.ToInt32(strInf[3]);
			GameInfo.OnLineServerList.roomStatus = (byte)System.Convert.ToInt32(strInf[4]);
			// Field 5 is the sender's Network.isServer, which bool.ToString writes as "True", so a
			// reply from the server marks the room as started for this client.
			if(strInf[5] == "True" || strInf[5] == "true")
			{
				GameInfo.OnLineServerList.startGameRoom = true;
			}else
			{
				GameInfo.OnLineServerList.startGameRoom = false;
			}
				
			GameInfo.strNewUserName[0] = strInf[0];
			GameInfo.iNewUserStatus[0] = (byte)System.Convert.ToInt32(strInf[6]);
			GameInfo.strNewIPAddress[0] = strInf[7];	
			GameInfo.OnLineServerList.serverIP = strInf[7];
			
			if(GameInfo.gameVersion/100 != System.Convert.ToInt32(strInf[8]))
			{
				// Game Version is different. Call pop_up menu
				_multiPlayerController.MenuSwitcher("defferentVersion");
			}
			
		}
			
	}
	
	public void OLWhoAmI()
	{
		
		myRealIP = Network.player.ipAddress.ToString();
		
		// Status is always sent as 1. The server stores these four fields in a free slot.
		string strUserInfo = GameInfo.myGameData.onlineId + "|"
							+ "1" + "|"
							+ myRealIP + "|"
							+ GameInfo.onlinePoint.ToString();
		
		OLsendDataManager(gameObject.name, "OLIWillSendMyInformation", strUserInfo, true);
	}
	
	[RPC]
	void OLIWillSendMyInformation(string MyInf)
	{
		// Every receiver plays the sound, but only the server updates the slots and replies.
		_effectSounds.AudioPlayer("effect", 24);
		if(Network.isServer)
		{
			string[] strInf = MyInf.ToString().Split('|');
			
			// Save other player's information to global array
			// var GameInfo.strNewUserName[] 		: Joiner's name  
			// var GameInfo.iNewUserStatus[] 		: Joiner's status 
			// var GameInfo.strNewIPAddress[] 		: Joiner's IP address 
			
			if(strInf.Length >= 4)
			{
				// A message goes into slot playerNo if that slot is free, otherwise into the first
				// free slot among 1 to 3. When playerNo is already 4, it is not stored.
				if(GameInfo.OnLineServerList.playerNo < 4)
				{
					if(GameInfo.strNewUserName[GameInfo.OnLineServerList.playerNo] == null || GameInfo.strNewUserName[GameInfo.OnLineServerList.playerNo] == string.Empty)
					{
						GameInfo.strNewUserName[GameInfo.OnLineServerList.playerNo] = strInf[0];
						GameInfo.iNewUserStatus[GameInfo.OnLineServerList.playerNo] = (byte)System.Convert.ToInt32(strInf[1]);
						GameInfo.strNewIPAddress[GameInfo.OnLineServerList.playerNo] = strInf[2];
						GameInfo.iNewPoint[GameInfo.OnLineServerList.playerNo] = System.Convert.ToInt32(strInf[3]);
					}
					else
					{
						for(int i = 1; i < 4; i++)
						{
							if(GameInfo.strNewUserName[i] == null || GameInfo.strNewUserName[i] == string.Empty)
							{
								GameInfo.strNewUserName[i] = strInf[0];
								GameInfo.iNewUserStatus[i] = (byte)System.Convert.ToInt32(strInf[1]);
								GameInfo.strNewIPAddress[i] = strInf[2];
								GameInfo.iNewPoint[i] = System.Convert.ToInt32(strInf[3]);
								break;
							}
						}
					}
				}
			}
				
			// playerNo grows even when no free slot was found, but never past 4.
			if(GameInfo.OnLineServerList.playerNo < 4)
			{
				GameInfo.OnLineServerList.playerNo++;
			}
			
			string basicInf;
			// The reply is playerNo followed by name|status|ip|point for each used slot, each with
			// a trailing '|'; for example, "2|A|1|ip1|50|B|1|ip2|30|".
			basicInf = GameInfo.OnLineServerList.playerNo.ToString()+"|";
			
			for(int i = 0; i < 4; i++)
			{
				if(GameInfo.strNewUserName[i] != null && GameInfo.strNewUserName[i] != string.Empty)
				{
					basicInf = basicInf+GameInfo.strNewUserName[i]+"|";
					basicInf = basicInf+GameInfo.iNewUserStatus[i].ToString()+"|";
					basicInf = basicInf+GameInfo.strNewIPAddress[i]+"|";
					basicInf = basicInf+GameInfo.iNewPoint[i].ToString()+"|";
				}
			}
			
			OLsendDataManager(gameObject.name, "OLGatheringBasicUserInf", basicInf, true);
			// RPCMode.Others does not reach the sender, so the server applies the same string to
			// itself directly.
			OLGatheringBasicUserInf(basicInf);
		}
	}
	
	[RPC]
	void OLGatheringBasicUserInf(string basicInf)
	{
		
		
		int idx = 0;
		
		string[] strBasicInf = basicInf.ToString().Split('|');
		
		if(strBasicInf.Length >= 1)
		{
			GameInfo.OnLineServerList.playerNo = System.Convert.ToInt32(strBasicInf[0]);
		}
		
		// All four slots are wiped before refilling, so any slot missing from the message ends up
		// empty.
		for(idx = 0; idx < 4; idx++)
		{
			GameInfo.strNewUserName[idx] = string.Empty;
			GameInfo.iNewUserStatus[idx] = 0;
			GameInfo.strNewIPAddress[idx] = string.Empty;
			GameInfo.iNewPoint[idx] = 0;
		}
		idx = 0;
		// Fields after index 0 come in groups of four, and i%4 picks name, status, IP or point.
		// The point closes a group and moves idx on, and the empty field left by the trailing '|'
		// ends the loop. For "2|A|1|ip1|50|B|1|ip2|30|", slot 0 gets A and slot 1 gets B.
		for(int i = 1; i < strBasicInf.Length; i++)
		{
			if(strBasicInf[i] == string.Empty)
				break;
			
			if(i%4 == 1)
			{
				GameInfo.strNewUserName[idx] = strBasicInf[i];
			}else if(i%4 == 2)
			{
				GameInfo.iNewUserStatus[idx] = (byte)System.Convert.ToInt32(strBasicInf[i]);
			}else if(i%4 == 3)
			{
				GameInfo.strNewIPAddress[idx] = strBasicInf[i];
			}else
			{
				GameInfo.iNewPoint[idx++] = System.Convert.ToInt32(strBasicInf[i]);
			}
		}
	}
	
	public void OLcancelRoom()
	{	
		// The server only marks itself as gone, while a client asks the others to drop its slot by
		// IP.
		if(Network.isServer)
		{
			OLOwnerExit = 1;
		}else
		{
			// This must go out before DisconnectServer below, because OLsendDataManager sends
			// nothing once disconnected.
			OLsendDataManager(gameObject.name, "OLdeleteOnlyOneVisitor", myRealIP, true);
		}
		_multiPlayerController.MenuSwitcher("backToLobby");
		
		OLClearRoomInformation();
		
		DisconnectServer();
		// Clearing doneTesting makes FixedUpdate run the NAT test again.
		resetMasterServerNetworkFlag();
	}
	
	public void resetMasterServerNetworkFlag()
	{
		filterNATHosts = false;
		probingPublicIP = false;
		doneTesting = false;
	}
	
	public void OLClearRoomInformation()
	{
		GameInfo.iNewNoAttandedPlayer = 0;
		GameInfo.OnLineServerList.serverIP = string.Empty;
		GameInfo.OnLineServerList.serverUserName = string.Empty;
		GameInfo.OnLineServerList.roomNo = 0;
		GameInfo.OnLineServerList.playerNo = 0;
		GameInfo.OnLineServerList.trackId = 0;
		GameInfo.OnLineServerList.roomStatus = 0;
		for(int i = 0; i < 4; i++)
		{
			GameInfo.strNewUserName[i] = string.Empty;
			GameInfo.strNewIPAddress[i] = string.Empty;
			GameInfo.iNewUserStatus[i] = 0;
			GameInfo.iNewUserStatusonlyOnLine[i] = 0;
		}
		startClientSignalGameRoom = false;
	}
	
	[RPC]
	public void OLdeleteOnlyOneVisitor(string clientIP)
	{
		int delID = 0;
		int i = 0;
		_effectSounds.AudioPlayer("effect", 24);
		// Searches the slots by IP. When none matches, delID ends at 4 and neither branch below
		// changes any slot.
		for(; delID < 4; delID++)
		{
			if(GameInfo.strNewIPAddress[delID] == clientIP)
			{
				if(GameInfo.OnLineServerList.playerNo > 0)
				{
					GameInfo.OnLineServerList.playerNo--;
				}
				break;
			}
		}
		
		if(OLgetStartGameSignal() == false)
		{
			
			// Before the game starts, slots after delID shift one place left and the freed tail is
			// cleared; for example, removing slot 1 of A,B,C moves C to slot 1 and empties slot 2.
			// Slot 3 has no successor, so it is cleared separately.
			for(i = delID; i+1 < 4; i++)
			{
				GameInfo.strNewFrogInitData[i] = GameInfo.strNewFrogInitData[i+1];
				GameInfo.strNewIPAddress[i] = GameInfo.strNewIPAddress[i+1];
				GameInfo.strNewUserName[i] = GameInfo.strNewUserName[i+1];
				GameInfo.iNewSkin[i] = GameInfo.iNewSkin[i+1];
				GameInfo.iNewModel[i] = GameInfo.iNewModel[i+1];
				GameInfo.iNewLane[i] = GameInfo.iNewLane[i+1];
				GameInfo.iNewMine[i] = GameInfo.iNewMine[i+1];
				GameInfo.iNewUserStatus[i] = GameInfo.iNewUserStatus[i+1];
				GameInfo.iNewPoint[i] = GameInfo.iNewPoint[i+1];
				
				GameInfo.strNewFrogInitData[i+1] = string.Empty;
				GameInfo.strNewIPAddress[i+1] = string.Empty;
				GameInfo.strNewUserName[i+1] = string.Empty;
				GameInfo.iNewSkin[i+1] = 0;
				GameInfo.iNewModel[i+1] = 0;
				GameInfo.iNewLane[i+1] = 0;
				GameInfo.iNewMine[i+1] = false;
				GameInfo.iNewUserStatus[i+1] = 0;
				GameInfo.iNewPoint[i+1] = 0;
			}
			if(delID == 3)
			{
				GameInfo.strNewFrogInitData[delID] = string.Empty;
				GameInfo.strNewIPAddress[delID] = string.Empty;
				GameInfo.strNewUserName[delID] = string.Empty;
				GameInfo.iNewSkin[delID] = 0;
				GameInfo.iNewModel[delID] = 0;
				GameInfo.iNewLane[delID] = 0;
				GameInfo.iNewMine[delID] = false;
				GameInfo.iNewUserStatus[delID] = 0;	
				GameInfo.iNewPoint[delID] = 0;
			}
		}else
		{
			if(OLgetStartGameSignal() == true)
			{
				if(delID < 4)
				{
					// After the game starts, positions stay fixed; the slot is marked with status
					// 3 and its data cleared instead.
					GameInfo.iNewUserStatus[delID] = 3;
					GameInfo.iNewUserStatusonlyOnLine[delID] = 3;
					GameInfo.strNewFrogInitData[delID] = string.Empty;
					GameInfo.strNewIPAddress[delID] = string.Empty;
					GameInfo.strNewUserName[delID] = string.Empty;
					GameInfo.iNewSkin[delID] = 0;
					GameInfo.iNewModel[delID] = 0;
					GameInfo.iNewLane[delID] = 0;
					GameInfo.iNewMine[delID] = false;
				}
			}
		}
	}
	
	
	
	private int OLassignNewRoomNo()
	{
		// Collects field 2 of each listed entry as its room number. Empty entries give -1, and
		// entries with fewer than three fields leave 0, so both stay below the starting value of
		// 100.
		int[] getNewNumber = new int[MaxGlobalServer]; 
		int newRoomNo = 100;
		int i = 0, j = 0;
		
		for(i = 0; i < MaxGlobalServer; i++)
		{
			if(OLGlobalServerList[i] == null || OLGlobalServerList[i] == string.Empty)
			{
				getNewNumber[i] = -1;
			}
			else
			{
				string[] roomData = OLGlobalServerList[i].ToString().Split('|');
				if(roomData.Length > 2)
				{
					getNewNumber[i] = System.Convert.ToInt32(roomData[2]);
				}
			}
		}
		
		// Takes one more than the highest number, starting from 100; for example, rooms 100 and
		// 105 give 106.
		for(i = 0; i < MaxGlobalServer; i++)
		{
			if(getNewNumber[i] >= newRoomNo)
			{
				newRoomNo = getNewNumber[i]+1;
			}
		}
		// From 1100 upward, falls back to the lowest unused number from 100 to 1099. If all of
		// those are in use, the result stays at 1100 or above.
		if(newRoomNo >= 1100)
		{
			for(j = 0; j < 1000; j++)
			{
				if(System.Array.IndexOf(getNewNumber, 100 + j) < 0)
				{
					newRoomNo = 100 + j;
					break;
				}
			}
		}
		
		return newRoomNo;
	}
	
	public int OLgetNumServer()
	{
		return OLGlobalNumServer;
	}
	
	public string[] OLgetMasterServerInformation()
	{
		// Returns a new array holding only the current entries, without the unused tail.
		rtnServerlist = new string[OLGlobalNumServer];
		
		for(int i = 0; i < OLGlobalNumServer; i++)
		{
			rtnServerlist[i] = OLGlobalServerList[i];
		}
		
		return rtnServerlist;
	}

	public void OLsetStartGameSignal(bool startGameSignal)
	{
		GameInfo.OnLineServerList.startGameSignal = startGameSignal;
	}
	
	public bool OLgetGameRoomStart()
	{
		// True on the host, or on a client once OLOwnerInformation has received the server's
		// reply.
		if(GameInfo.OnLineServerList.startGameRoom || Network.isServer)
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	public bool OLgetStartGameSignal()
	{
		return GameInfo.OnLineServerList.startGameSignal;
	}
	
	public int OLcheckIsServer()
	{
		// Returns 1 when hosting, 0 when connected as a client, and -1 when disconnected.
		if(Network.peerType != NetworkPeerType.Disconnected)
		{	
			if(Network.isServer)
			{
				return 1;
			}else
			{
				return 0;
			}
		}
		else 
		{
			return -1;
		}
	}
	
	public int OLgetRoomNo()
	{
		return GameInfo.OnLineServerList.roomNo;
	}
	
	public int OLgetTrackId()
	{
		return GameInfo.OnLineServerList.trackId;
	}
	
	public string OLmyRealIP()
	{
		return myRealIP;
	}
	
	public void OLsendDataManager(string obj, string funName, string sndData, bool confidence)
	{
		// When disconnected, the call is dropped without any error. RPCMode.Others reaches every
		// other peer but not this one.
		if (Network.peerType != NetworkPeerType.Disconnected) 
		{
			networkView.RPC(funName, RPCMode.Others, sndData);
		}
	}
	
	public void OLsendDataAllManager(string obj, string funName, string sndData, bool confidence)
	{
		if (Network.peerType != NetworkPeerType.Disconnected) 
		{
			// RPCMode.All also runs the RPC on this peer.
			networkView.RPC(funName, RPCMode.All, sndData);
		}
	}
	
	public void DisconnectMasterServer()
	{
		MasterServer.UnregisterHost();
	}
	
	public void DisconnectServer()
	{
		
		// Unregistering runs even when already disconnected, so each call removes this host's
		// master server entry.
		if(Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
		MasterServer.UnregisterHost();
	}
	
	public void SetOwnerExit(byte exitData)
	{
		OLOwnerExit = exitData;
	}
	
	public byte GetOwnerExit()
	{
		return OLOwnerExit;
	}
	
	public void SetExitGameByMyself(bool MyFlag)
	{
		exitGameByMyself = MyFlag;
	}
	
	public bool GetExitGameByMyself()
	{
		return exitGameByMyself;
	}
	
	public void OLsetStartClientSignal(bool flag)
	{
		startClientSignalGameRoom = flag;
	}
	
	public bool OLgetStartClientSignal()
	{
		return startClientSignalGameRoom;
	}
	
	public NetworkConnectionError OLConnectHost(string hostIP, string strPort, string useNat)
   	{
		
		// Any value other than "False" or "false", including null, enables NAT.
		if(useNat == "False" || useNat == "false")
		{
			Network.useNat = false;
		}else
		{
			Network.useNat = true;
		}
		int iPort = System.Convert.ToInt32(strPort);
		// Each error code is only logged; the caller gets it back to decide what to do.
		NetworkConnectionError networkError = Network.Connect(hostIP, iPort);
		
		switch(networkError)
		{
			case NetworkConnectionError.AlreadyConnectedToAnotherServer: 
			 	Debug.Log("Cannot connect to two servers at once. Close the connection before connecting again.");
				break;
			case NetworkConnectionError.ConnectionBanned:
			    Debug.Log("We are banned from the system we attempted to connect to likely temporarily");
				break;
			case NetworkConnectionError.ConnectionFailed: 
				Debug.Log("Connection attempt failed, possibly because of internal connectivity problems.");
				break;		
			case NetworkConnectionError.CreateSocketOrThreadFailure:
				Debug.Log("Internal error while attempting to initialize network interface. Socket possibly already in use.");
				break;
			case NetworkConnectionError.EmptyConnectTarget:
				Debug.Log("No host target given in Connect.");
				break;
			case NetworkConnectionError.IncorrectParameters: 
				Debug.Log("Incorrect parameters given to Connect function.");
				break; 
			case NetworkConnectionError.InternalDirectConnectFailed:
			    Debug.Log("Client could not connect internally to same network NAT enabled server.");
				break; 
			case NetworkConnectionError.InvalidPassword:
				Debug.Log("The server is using a password and has refused our connection because we did not set the correct password.");
				break; 
			case NetworkConnectionError.NoError: 
				Debug.Log("OK-----------------");
				break;
			case NetworkConnectionError.NATTargetNotConnected:
				Debug.Log("The NAT target we are trying to connect to is not connected to the facilitator server.");
				break; 
			case NetworkConnectionError.NATTargetConnectionLost:
				Debug.Log("Connection lost while attempting to connect to NAT target");
				break; 
			case NetworkConnectionError.RSAPublicKeyMismatch:
				Debug.Log("We presented an RSA public key which does not match what the system we connected to is using.");
				break; 
			case NetworkConnectionError.TooManyConnectedPlayers:
				Debug.Log("The server is at full capacity, failed to connect.");
				break; 
			default:
				Debug.Log("--------------------------- default ----------------");
				break; 
		}
		
		return networkError;
		
   	}
	
	public NetworkConnectionError OLConnectHostMul(string[] hostIP, string strPort, string useNat)
   	{
		
		if(useNat == "False" || useNat == "false")
		{
			Network.useNat = false;
		}else
		{
			Network.useNat = true;
		}
		int iPort = System.Convert.ToInt32(strPort);
		// Same as OLConnectHost, but passes the whole address list to Network.Connect.
		NetworkConnectionError networkError = Network.Connect(hostIP, iPort);
		
		switch(networkError)
		{
			case NetworkConnectionError.AlreadyConnectedToAnotherServer: 
			 	Debug.Log("Cannot connect to two servers at once. Close the connection before connecting again.");
				break;
			case NetworkConnectionError.ConnectionBanned:
			    Debug.Log("We are banned from the system we attempted to connect to likely temporarily");
				break;
			case NetworkConnectionError.ConnectionFailed: 
				Debug.Log("Connection attempt failed, possibly because of internal connectivity problems.");
				break;		
			case NetworkConnectionError.CreateSocketOrThreadFailure:
				Debug.Log("Internal error while attempting to initialize network interface. Socket possibly already in use.");
				break;
			case NetworkConnectionError.EmptyConnectTarget:
				Debug.Log("No host target given in Connect.");
				break;
			case NetworkConnectionError.IncorrectParameters: 
				Debug.Log("Incorrect parameters given to Connect function.");
				break; 
			case NetworkConnectionError.InternalDirectConnectFailed:
			    Debug.Log("Client could not connect internally to same network NAT enabled server.");
				break; 
			case NetworkConnectionError.InvalidPassword:
				Debug.Log("The server is using a password and has refused our connection because we did not set the correct password.");
				break; 
			case NetworkConnectionError.NoError: 
				Debug.Log("OK-----------------");
				break;
			case NetworkConnectionError.NATTargetNotConnected:
				Debug.Log("The NAT target we are trying to connect to is not connected to the facilitator server.");
				break; 
			case NetworkConnectionError.NATTargetConnectionLost:
				Debug.Log("Connection lost while attempting to connect to NAT target");
				break; 
			case NetworkConnectionError.RSAPublicKeyMismatch:
				Debug.Log("We presented an RSA public key which does not match what the system we connected to is using.");
				break; 
			case NetworkConnectionError.TooManyConnectedPlayers:
				Debug.Log("The server is at full capacity, failed to connect.");
				break; 
			default:
				Debug.Log("--------------------------- default ----------------");
				break; 
		}
		
		return networkError;
		
   	}
	
	void TestConnection()
	{
		// Each call reads the test result again. Branches that leave doneTesting false make
		// FixedUpdate call this again on the next step.
		natCapable = Network.TestConnection();
		
		
		
		if(natCapable == ConnectionTesterStatus.Error)
		{
			testMessage = "Problem determining NAT capabilities";
			doneTesting = true;
		} else if(natCapable == ConnectionTesterStatus.Undetermined)
		{
			testMessage = "Undetermined NAT capabilities";
			doneTesting = false;
		} else if(natCapable == ConnectionTesterStatus.PrivateIPNoNATPunchthrough)
		{
			testMessage = "Cannot do NAT punchthrough, filtering NAT enabled hosts for client connections, local LAN games only.";
			// filterNATHosts makes OLgetListOfServer skip hosts that need NAT.
			filterNATHosts = true;
			Network.useNat = true;
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PrivateIPHasNATPunchThrough)
		{
			if (probingPublicIP == true)
		    	{
		    		testMessage = "Non-connectable public IP address (port " + serverPort + " blocked), NAT punchthrough can circumvent the firewall.";
		    	} else
				{
					testMessage = "NAT punchthrough capable. Enabling NAT punchthrough functionality.";
				}
			Network.useNat = true;
			doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PublicIPIsConnectable)
		{
			testMessage = "Directly connectable public IP address.";
		    	Network.useNat = false;
		     	doneTesting = true;
		} else if (natCapable == ConnectionTesterStatus.PublicIPPortBlocked)
		{
			testMessage = "Non-connectble public IP address (port " + serverPort + " blocked), running a server is impossible.";
			Network.useNat = false;
			// The first time here, a NAT test starts and a 10-second timer is set. While later
			// results stay PublicIPPortBlocked, this branch waits until the timer passes, then
			// enables NAT and ends testing.
			if (probingPublicIP == false)
		    	{
		       		Debug.Log("Testing if firewall can be circumnvented");
		       		natCapable = Network.TestConnectionNAT();
		       		probingPublicIP = true;
		       		timer = Time.time + 10;
		    	}else if (Time.time > timer)
			{
		       		probingPublicIP = false;
		       		Network.useNat = true;
		       		doneTesting = true;
		    	}
		} else if (natCapable == ConnectionTesterStatus.PublicIPNoServerStarted)
		{
			// doneTesting stays false, so the test repeats on each fixed step.
			testMessage = "Public IP address but server not initialized, it must be started to check server accessibility. Restart connection test when ready.";
		} 
		else 
		{
		    	testMessage = "Error in test routine, got " + natCapable;
		}
	}
	
	void OnApplicationQuit()
	{
		// Disconnects and unregisters so the host does not stay listed after quitting.
		DisconnectServer();
	}
	
	
	
	
	
}
