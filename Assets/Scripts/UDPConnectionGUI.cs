/*
 * Finds and hosts LAN rooms. A host broadcasts its room details by UDP, and players then join
 * through Unity's Network API. A listener thread writes the text of the latest datagram into
 * server_name. FixedUpdate then parses it on the main thread into GlobalServerList, where room
 * numbers 100–199 map to indexes 0–99, and it drops rooms that stop broadcasting. createRoom stops
 * listening, starts a Network server and runs a thread that broadcasts the room details every 300
 * ms. The two threads and FixedUpdate share server_name, recheckNumServer, clearNumServer and
 * connected without locks.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;


public class UDPConnectionGUI : MonoBehaviour {
	
	/// <summary>
	/// The UDP port used both for listening and for the broadcasts.
	/// </summary>
	private string port ="6767";
	private UdpClient UdpServerId;
	private UdpClient UdpClientId;
	
	/// <summary>
	/// The Network server port, separate from the UDP discovery port.
	/// </summary>
	private int listenPort = 25001;
	private string ip = "0.0.0.0";
	public string ip_broadcast = "255.255.255.255";
	
	private string server_name = "";
	
	private IPEndPoint receivePoint;
	
	/// <summary>
	/// While true, FixedUpdate skips discovery, because this device is broadcasting its own room.
	/// </summary>
	private bool youServer = false;
	    
	/// <summary>
	/// Each entry holds the raw datagram "ip|name|room|players|track|status" at index room - 100.
	/// An empty or null entry means a free slot.
	/// </summary>
	private string[] GlobalServerList = new string[100];  	
	/// <summary>
	/// Set when a room's entry is refreshed, and cleared at each sweep. An entry that is still
	/// false at the next sweep is removed.
	/// </summary>
	private bool[] runningorNot = new bool[100];

	//remove PC one server
	//------------------------------
	private bool connected = false;  //for multi and cell
	/// <summary>
	/// Counts FixedUpdate calls between sweeps of stale rooms.
	/// </summary>
	private int clear_serverlist = 0;
	private int numServer = 0;
	//------------------------------
	private bool recheckNumServer = false;
	private int clearNumServer = 0;
	private string myRealIP;

	private Thread threadStartClient;
	private Thread threadStartServer;

	
	//--------------------------------------------------
	public void Start()
	{
		// The listener starts before the list is cleared and before the shared room record is
		// created with both start flags false.
		LoadClient();
		resetServerList();
		
		GameInfo.wifiServerList = new GameInfo.wifi_UDP();
		GameInfo.wifiServerList.startGameRoom = false;
		GameInfo.wifiServerList.startGameSignal = false;
	}
	
	//-----------------------------
	public void LoadClient() {
		// Binds to the UDP port and accepts datagrams from any address. The receive runs on its
		// own thread because Receive blocks.
		UdpClientId = new UdpClient(System.Convert.ToInt32(port));
		receivePoint = new IPEndPoint(IPAddress.Parse(ip), System.Convert.ToInt32(port));
		threadStartClient = new Thread (new ThreadStart(start_client));
		threadStartClient.Start ();
	}
	
	//------------------------------
	public void start_client()
	{
		// Each datagram replaces server_name and resets the silence counter, so FixedUpdate sees
		// only the latest broadcast. Once connected is set, the loop clears server_name, closes
		// the socket and stops its own thread.
		connected = false;
		while (true) {
		recheckNumServer = true;
		byte[] bytes = UdpClientId.Receive(ref receivePoint);
		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		server_name = encoding.GetString(bytes);
		recheckNumServer = false;
		clearNumServer = 0;
        
			if(connected) {
				server_name = "";
				if(UdpClientId != null) {
					UdpClientId.Close();
					UdpClientId = null;
				}
				if(threadStartClient != null) {
					threadStartClient.Abort();
					threadStartClient = null;
				}
				break;
			}
		}		
	}
	
	//--------------------------------------------------
	//*************************
	public void start_server()
	{
		// Builds a datagram such as "ip|name|101|1|2|0". The last field is "1" only when
		// roomStatus is 1. The loop sends it to the broadcast address until the thread is aborted.
		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		while (true) {
			string wtext = GameInfo.wifiServerList.serverIP + "|";
			wtext += GameInfo.wifiServerList.serverUserName + "|";
			wtext += GameInfo.wifiServerList.roomNo.ToString() + "|";
			wtext += GameInfo.wifiServerList.playerNo.ToString() + "|";
			wtext += GameInfo.wifiServerList.trackId.ToString() + "|";

			if(GameInfo.wifiServerList.roomStatus == 1) {
				wtext += "1";
			} else {
				wtext += "0";
			}
			//--------------------
			
			
			byte[] sendBytes = encoding.GetBytes(wtext.ToString());
			// The socket needs EnableBroadcast, which createRoom sets, to send to the broadcast
			// address.
			UdpServerId.Send(sendBytes, sendBytes.Length, ip_broadcast, System.Convert.ToInt32(port));
			System.Threading.Thread.Sleep(300);  
		}
	}
	
	//--------------------------------------------------
	void FixedUpdate(){
		string svr = server_name;
		// Nothing is tracked until at least one datagram has arrived.
		if(svr == null || svr == "") { return;}
		//========================================
		//remove wifi one server for no update server for a few seconds
			if(numServer > 15) {
				if(clear_serverlist++ > 120) {
					clear_serverlist = 0;
				}
			} else {
				if(clear_serverlist++ > 100) {
					clear_serverlist = 0;
				}
			}
		//========================================
		if(!youServer) {
			// After more than 50 ticks without a datagram, the whole list is dropped and discovery
			// starts over.
			if(recheckNumServer) {
				clearNumServer ++;
				if(clearNumServer > 50) {
					svr = "";
					server_name = "";
					clearNumServer = 0;
					numServer = 0;
					resetServerList();
				}
			}
			//========================================
			if(svr != "" && svr != null) {
				// On the first datagram, a room numbered 100–199 with more than three fields
				// becomes the only entry.
				if(numServer == 0) {	//first time
					resetServerList();
					string[] strsp = svr.ToString().Split("|"[0]);
					if(strsp.Length > 3) {
						int roomNo = System.Convert.ToInt32(strsp[2]);
						if(roomNo >= 100 && roomNo <= 199) {
							GlobalServerList[roomNo - 100] = svr; 
							runningorNot[roomNo - 100] = true;
							numServer = 1;
						}
					}
				}
				//==============================
				if(clear_serverlist == 0) {
					//remove one 'stupid' server if not update for certain seconds
					int i = 0;
					int ii = 0;
					for(i = 0;i < 100;i++) {
						if(runningorNot[i] == true && GlobalServerList[i] != null && GlobalServerList[i] != "") {
							ii ++;
						}
					}
					numServer = ii;
					
					for(i = 0;i < 100;i++) {
						if(runningorNot[i] == false && GlobalServerList[i] != null && GlobalServerList[i] != "") {
							GlobalServerList[i] = "";
						}
					}
					for(i = 0;i < 100;i++) {
						runningorNot[i] = false;
					}
				} else {
					//update server
					//if in the server list, if not add new sever in this server list
					bool newonfind = true;
					int ssnn = 0;
					// server_name is not cleared after parsing, so the same last datagram is
					// parsed again on every tick until a new one arrives.
					string[] strsp = svr.ToString().Split("|"[0]);
					if(strsp.Length > 2) {
						ssnn = System.Convert.ToInt32(strsp[2]);
						if(ssnn >= 100 && ssnn <= 199) {
							if(GlobalServerList[ssnn - 100] != null && GlobalServerList[ssnn - 100] != "") {
								string[] grp = GlobalServerList[ssnn - 100].ToString().Split("|"[0]);
								// A room is refreshed only when the sender's IP, field 0, matches
								// the stored entry. If another IP holds that room number, the
								// datagram is ignored.
								if(grp.Length >= 2 && strsp[0] == grp[0]) {
									//found the old one, just refresh it
									GlobalServerList[ssnn - 100] = svr;
									runningorNot[ssnn - 100] = true;
									newonfind  = false;
								}
							}
						}
						if(ssnn >= 100 && ssnn <= 199 && newonfind == true) {
								if(GlobalServerList[ssnn - 100] == null || GlobalServerList[ssnn - 100] == "") {
									//first item
									if(ssnn >= 100 && ssnn <= 199) {
										GlobalServerList[ssnn - 100] = svr;
										runningorNot[ssnn - 100] = true;
										numServer ++;						
									}
								}
						}
					}
				}
			}
			//========================================
		}
	}
	
	//=========================
	//For stop WIFI_UDP
	public void disconnectWIFI_UDP() {
		//disconnect any Network wifi
		if(Network.peerType != NetworkPeerType.Disconnected) {
			Network.Disconnect();	
		} 	
		youServer = false;
		
		// The pauses give the network disconnect and the thread shutdowns time before the listener
		// is rebound.
		System.Threading.Thread.Sleep(150);
		
		//stop UDP Server
		if(threadStartServer != null) {
			threadStartServer.Abort();
			// Join waits for the broadcast thread to end before its socket is closed.
			threadStartServer.Join();
			threadStartServer = null;
		}
		
		if(UdpServerId != null) {
			UdpServerId.Close();
			UdpServerId = null;
		}		
				
		
		disconnectWIFI_UDPClient();
		
		System.Threading.Thread.Sleep(150);
		
		numServer = 0;
		LoadClient();		
	}
	
	//=========================
	//if Exit WIFI_SELECT_SERVER, resue UDPClient
	public void LoadClientWIFI_UDP() {
		LoadClient();
	}
	
	//=========================
	//For stop UDPClient only
	public void disconnectWIFI_UDPClient() {
		//disconnect any Network wifi
		if(Network.peerType != NetworkPeerType.Disconnected) {
			Network.Disconnect();	
		}
	
		//stop UDP Client
		
		connected = true;
		if(threadStartClient != null) {
			threadStartClient.Abort();
			threadStartClient = null;
		}
		
		if(UdpClientId != null) {
			UdpClientId.Close();
			UdpClientId = null;
		}
	}
	
	//=========================
	//For stop UDPServer only
	public void disconnectWIFI_UDPServer() {
		//disconnect any Network wifi
		if(Network.peerType != NetworkPeerType.Disconnected) {
			Network.Disconnect();
		}
		//========================
		youServer = false;

		//stop UDP Server
		if(threadStartServer != null) {
			threadStartServer.Abort();
			threadStartServer = null;
		}
		
		if(UdpServerId != null) {
			UdpServerId.Close();
			UdpServerId = null;
		}
	}
		
	
	//=========================
	//get Server Information
	public string[] getServerInformation()
	{
		string[] tt = new string[100];
		for(int i = 0;i < 100;i++) {
			tt[i] = GlobalServerList[i];
		}
		return tt;
	}
	
	
	//=========================
	//create new Server Room
	public void createRoom(byte id)
	{
		// The listening socket is closed first because the broadcast socket binds the same UDP
		// port.
		disconnectWIFI_UDPClient();
				
		
		youServer = true;
		
		// Allows up to three connections on listenPort.
		Network.InitializeServer(3, listenPort);
		
		myRealIP = Network.player.ipAddress.ToString();
		ip = myRealIP;
		
		//=======================================
		//Server setting
		GameInfo.wifiServerList.serverIP = myRealIP;
		GameInfo.wifiServerList.serverUserName = GameInfo.myGameData.name;
		// The number is picked from the rooms discovered before listening stopped.
		GameInfo.wifiServerList.roomNo = assignNewRoomNo();
		GameInfo.wifiServerList.playerNo = 1;
		GameInfo.wifiServerList.trackId = id;
		GameInfo.wifiServerList.roomStatus = 0;
		
		
		// Index 0 of the player arrays is the host.
		GameInfo.strNewUserName[0] = GameInfo.myGameData.name;
		GameInfo.strNewIPAddress[0] = myRealIP;
		
		//start UDP Server
		UdpServerId = new UdpClient(System.Convert.ToInt32(port));
		UdpServerId.EnableBroadcast = true;
  		receivePoint = new IPEndPoint(IPAddress.Parse(myRealIP), System.Convert.ToInt32(port));
    
  		threadStartServer = new Thread (new ThreadStart(start_server));
		threadStartServer.Start();
	}
	
	//==================
	public NetworkConnectionError connectHost(string hostIP)
	{
		// Setting connected stops the discovery listener once a join is attempted.
		connected = true;
		Network.useNat = false;
		NetworkConnectionError _myError = Network.Connect(hostIP, listenPort);
		// No case changes anything, so the connection result is returned unchanged for the caller
		// to handle.
		switch(_myError) {
		case NetworkConnectionError.AlreadyConnectedToAnotherServer:
			break;
		case NetworkConnectionError.AlreadyConnectedToServer:
			break;
		case NetworkConnectionError.ConnectionBanned:
			break;
		case NetworkConnectionError.ConnectionFailed:
			break;
		case NetworkConnectionError.EmptyConnectTarget:
			break;
		case NetworkConnectionError.IncorrectParameters:
			break;
		case NetworkConnectionError.InternalDirectConnectFailed:
			break;
		case NetworkConnectionError.InvalidPassword:
			break;
		case NetworkConnectionError.NATTargetConnectionLost:
			break;
		case NetworkConnectionError.NATTargetNotConnected:
			break;
		case NetworkConnectionError.NoError:
			break;
		case NetworkConnectionError.RSAPublicKeyMismatch:
			break;
		case NetworkConnectionError.TooManyConnectedPlayers:
			break;
		default:
			break;
		}
		return _myError;
	}
	

	//===========================
	//check room no: 100-199
	private int assignNewRoomNo()
	{
		int[] room_no = new int[100];
		// Starts at 100, so with no rooms listed the new room is 101. With rooms 101 and 105
		// listed, it is 106.
		int max_room = 100;
		int ii =0;
		for(int i = 0;i < 100;i++)
		{
			room_no[i] = 0;
			if(GlobalServerList[i] != null && GlobalServerList[i] != "") {
				string[] strsp = GlobalServerList[i].ToString().Split("|"[0]);
				if(strsp.Length > 2) {
					room_no[i] = System.Convert.ToInt32(strsp[2]);
					
					if(room_no[i] > max_room) {
						max_room = room_no[i];
					}
				}
			}
		}
		
		// Once 199 is taken, the first index with no parsed room is used as 100 + index. If every
		// index holds a room, the loop ends at 100 and the result is 200.
		if(max_room < 199) {
			return max_room+1;
		} else {
			for(ii=0; ii<100;ii++) {
				if(room_no[ii] == 0) {
					break;
				}
			}
			return ii + 100;
		}
	}
	//----------------------------------

	//------------------------------
	public void resetServerList()
	{
		for(int i = 0;i < 100;i++) {
			GlobalServerList[i] = null;
			runningorNot[i] = false;
		}
	}
	
	//-------------
	public int getRoomNo()
	{
		return GameInfo.wifiServerList.roomNo;
	}
	public int getTrackId()
	{
		return GameInfo.wifiServerList.trackId;
	}
	//----------------
	//6-4 change to 0 Play, 1 Full
	public byte getGameStatus()
	{
		return GameInfo.wifiServerList.roomStatus;
	}
	//-------------
	public bool getGameRoomStart()
	{
		// A host always reports its room as started.
		if(GameInfo.wifiServerList.startGameRoom == true || Network.isServer == true) {
			return true;
		} else {
			return false;
		}
	}
	//-------------
	public bool getStartGameSignal()
	{
		return GameInfo.wifiServerList.startGameSignal;
	}
			
	//------------------------------------
	public void setRoomNo(int roomno)
	{
		GameInfo.wifiServerList.roomNo = roomno;
	}

	public void setTrackId(int trackid)
	{
		// The cast keeps only the low byte, so 256 becomes 0.
		GameInfo.wifiServerList.trackId = (byte)trackid;
	}
	//-------------
	public void setGameStatus(int roomStatus)
	{
		// Any value other than 1 is stored as 0.
		if(roomStatus == 1) {
			GameInfo.wifiServerList.roomStatus = 1;	
		} else {
			GameInfo.wifiServerList.roomStatus = 0;
		}
	}
	//--------------
	public void setGameRoomStart(bool startGameRoom)
	{
		GameInfo.wifiServerList.startGameRoom = startGameRoom;
	}
	//--------------
	public void setStartGameSignal(bool startGameSignal)
	{
		GameInfo.wifiServerList.startGameSignal = startGameSignal;
	}

	//------------
	public void setNoConnectedPlayer(int number) {
		GameInfo.wifiServerList.playerNo = number;
	}
	
	
	//--------------
	public string getIPAddress()
	{
		// The host returns the address cached in createRoom, and a client asks the Network API.
		if(Network.isServer) {
			return myRealIP;
		} else {
			return Network.player.ipAddress.ToString();
		}
	}
	//------------------------
	public int checkIsServer() {
		//-1 single local play, 1 you are the server, 0 you are the client
		if(Network.peerType != NetworkPeerType.Disconnected) {
			if(Network.isServer == true) {
				return 1;		//return 1 if we are a Server
			} else {
				return 0;
			}
		} else {
			return -1;	
		}
	}
	
		
	//-------------
	public void clearAllwifiData()
	{
		// Clears the four player slots and the room details, but keeps the same wifiServerList
		// object.
		GameInfo.iNewNoAttandedPlayer = 0;
		for(int i = 0;i < 4;i ++) {
			GameInfo.strNewFrogInitData[i] = null;
			GameInfo.strNewIPAddress[i] = null;
			GameInfo.strNewUserName[i] = null;
			GameInfo.iNewSkin[i] = 0;
			GameInfo.iNewModel[i] = 0;
			GameInfo.iNewLane[i] = 0;
			GameInfo.iNewMine[i] = false;
			GameInfo.iNewUserStatus[i] = 0;
		}

		GameInfo.wifiServerList.serverIP = null;
		GameInfo.wifiServerList.serverUserName = null;
		GameInfo.wifiServerList.roomNo = 0;
		GameInfo.wifiServerList.playerNo = 0;
		GameInfo.wifiServerList.trackId = 0;

		GameInfo.wifiServerList.roomStatus = 0;
		GameInfo.wifiServerList.startGameRoom = false;
		GameInfo.wifiServerList.startGameSignal = false;
			
		
	}	
}
