/*
 * Runs the lobby and race start for up to four players over Unity's legacy networking, with the
 * server in charge. As clients connect, the server fills the username slots, turns them and the
 * GameInfo statuses into one string in collectConnectedPlayer, and broadcasts it to
 * getConnectedPlayer, which rewrites every peer's slots. To start a race, clickedStartButton
 * broadcasts ReadyToRace and startMultiPlayer broadcasts startMultiGame. Each peer then broadcasts
 * its own frog record, and once enough records arrive, the server's list with lanes added reaches
 * every peer through callStartGameEngineMultiplayer. The same view also relays player status, the
 * countdown, the pre-race ready check and the finishing order, all through static GameInfo arrays
 * indexed by slot.
 */
using UnityEngine;

public class NetworkLevelLoad : MonoBehaviour
{
	/// <summary>
	/// Lobby occupant count, host included; it is also the slot a joining client normally takes and
	/// the record count startMultiPlayer tells peers to wait for.
	/// </summary>
	int connectedCnt;

	UDPConnectionGUI _UDPConnectionGUI;
	GameEngine _gameEngine;
	MultiPlayerController _multiPlayerController;
	EffectSounds _effectSounds;
	RaceStart _raceStart;

	/// <summary>
	/// Four player slots holding "name|ip", or null or empty when free; each index matches the
	/// GameInfo per-player arrays, and players are found by the IP after the first '|'.
	/// </summary>
	string[] username = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };

	void Awake()
	{
		// Puts this view's RPCs in network group 1, so sending or receiving for them can be
		// switched per group.
		networkView.group = 1;
	}

	void Start()
	{
		// Both objects are found by exact name; if either is missing, Find returns null and the
		// following GetComponent throws.
		GameObject gameController = GameObject.Find("_GameEngine");
		_gameEngine = (GameEngine)gameController.GetComponent(typeof(GameEngine));

		GameObject go = GameObject.Find("WiFi_UDP(Clone)");
		_UDPConnectionGUI = (UDPConnectionGUI)go.GetComponent(typeof(UDPConnectionGUI));

		_multiPlayerController = (MultiPlayerController)gameController.GetComponent(typeof(MultiPlayerController));
		_effectSounds = (EffectSounds)gameController.GetComponent(typeof(EffectSounds));
	}

	[RPC]
	void ReadyToRace(string userStatus)
	{
		// Splits on the '|' character: "2|2|1|0" gives statuses 2, 2, 1 and 0, and any fields past
		// the fourth are ignored; a non-numeric field throws before the start signal is set.
		string[] userStTmp = userStatus.ToString().Split("|"[0]);

		for (int i = 0; i < userStTmp.Length && i < 4; i++)
		{
			GameInfo.iNewUserStatus[i] = (byte)System.Convert.ToInt32(userStTmp[i]);
		}

		_UDPConnectionGUI.setStartGameSignal(true);
	} // ReadyToRace

	[RPC]
	void startMultiGame(int noConnectedPlayer, int skybox)
	{
		// The skybox index comes from the server in startMultiPlayer and is stored before the
		// record exchange, so every peer uses the same one.
		GameInfo.skyBox = skybox;
		checkTimingServerClient(noConnectedPlayer);
	}

	void checkTimingServerClient(int noConnectedPlayer)
	{
		string rpcTXData = null;

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			// The record is "ip|name|skin|model"; the receiver appends "|lane" to make the five
			// fields callStartGameEngineMultiplayer requires, so a name containing '|' gets the
			// record skipped there.
			rpcTXData = Network.player.ipAddress.ToString() + "|";
			rpcTXData = rpcTXData + GameInfo.myGameData.name + "|";
			rpcTXData = rpcTXData + GameInfo.myGameData.skin.ToString() + "|";
			rpcTXData += GameInfo.myGameData.model.ToString();

			// RPCMode.All includes the sender, so every peer, the server too, collects every
			// record, its own among them.
			networkView.RPC("callCheckTimingServerClient", RPCMode.All, noConnectedPlayer, rpcTXData);
		}
	} // checkTimingServerClient 

	[RPC]
	void callCheckTimingServerClient(int noPlayer, string recvBuffer)
	{
		string sendData = null;
		int[] laneTmp = new int[] { 0, 0, 0, 0 };

		// iNewNoAttandedPlayer counts the records stored so far; records fill slots in arrival
		// order, and once the count reaches noPlayer or 4, further records are dropped.
		if (GameInfo.iNewNoAttandedPlayer < 4)
		{
			if (GameInfo.iNewNoAttandedPlayer < noPlayer)
			{
				GameInfo.strNewFrogInitData[GameInfo.iNewNoAttandedPlayer++] = recvBuffer;
			}
		}

		// Example: with noPlayer 3, the third arrival raises the count to 3 and the combined list
		// is built; any later call also passes this test and builds it again.
		if (GameInfo.iNewNoAttandedPlayer >= noPlayer && GameInfo.iNewNoAttandedPlayer <= 4)
		{
			for (int i = 0; i < noPlayer && i < 4; i++)
			{
				laneTmp[i] = _gameEngine.GetRaceLane(100);
			}

			for (int i = 0; i < noPlayer && i < 4; i++)
			{
				for (int j = i + 1; j < noPlayer && j < 4; j++)
				{
					if (laneTmp[i] == laneTmp[j])
					{
					}
				}
			}

			// Joins the slots as "ip|name|skin|model|lane" separated by '>', with no trailing '>':
			// two players give "A|n1|0|1|2>B|n2|3|0|1"; sendData starts null, which concatenates
			// as empty.
			for (int i = 0; i < noPlayer && i < 4; i++)
			{
				sendData = sendData + GameInfo.strNewFrogInitData[i] + "|" + laneTmp[i].ToString();

				if (i + 1 < noPlayer && i + 1 < 4)
				{
					sendData = sendData + ">";
				}
			}

			// Every peer gets here with its own lane draw, but only the server broadcasts, so all
			// peers apply the server's lanes.
			startGameEngineMultiplayer(noPlayer, sendData);
		}
	} // callCheckTimingServerClient

	void startGameEngineMultiplayer(int noPlayer, string totalFrogInitData)
	{
		if (Network.isServer && Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC("callStartGameEngineMultiplayer", RPCMode.All, noPlayer, totalFrogInitData);
		}
	} // startGameEngineMultiplayer

	[RPC]
	void callStartGameEngineMultiplayer(int noPlayer, string totalFrogInitData)
	{
		// One entry per slot; fewer than noPlayer entries makes sTmp[i] throw.
		string[] sTmp = totalFrogInitData.ToString().Split(">"[0]);
		string ipAddress = Network.player.ipAddress.ToString();

		for (int i = 0; i < noPlayer && i < 4; i++)
		{
			string[] initTmp = sTmp[i].ToString().Split("|"[0]);

			// A slot counts as this peer's own when its IP equals the local one; a malformed entry
			// keeps iNewMine false and leaves that slot's other arrays unchanged.
			GameInfo.iNewMine[i] = false;

			if (initTmp.Length == 5)
			{
				if (initTmp[0] == ipAddress)
				{
					GameInfo.iNewMine[i] = true;
				}

				GameInfo.strNewIPAddress[i] = initTmp[0];
				GameInfo.strNewUserName[i] = initTmp[1];
				GameInfo.iNewSkin[i] = (byte)System.Convert.ToInt32(initTmp[2]);
				GameInfo.iNewModel[i] = (byte)System.Convert.ToInt32(initTmp[3]);
				GameInfo.iNewLane[i] = (byte)System.Convert.ToInt32(initTmp[4]);

				// The same status value that clickedStartButton gives to connected slots.
				GameInfo.iNewUserStatus[i] = 2;
			}
		}

		_multiPlayerController.ResetlocalMenuId();
		resetUserName();

		_gameEngine.InstallGameUIStuffs();
	} // callStartGameEngineMultiplayer

	void resetUserName()
	{
		// Rebuilds each slot as "name|ip" from GameInfo, null where the name is null or empty,
		// then has the GUI reset its server list.
		for (int i = 0; i < 4; i++)
		{
			username[i] = null;

			if (GameInfo.strNewUserName[i] != null && GameInfo.strNewUserName[i] != string.Empty)
			{
				username[i] = GameInfo.strNewUserName[i] + "|" + GameInfo.strNewIPAddress[i];
			}
		}

        _UDPConnectionGUI.resetServerList();
	} // resetUserName

	/// <summary>
	/// Clears only the local slots and count; the GameInfo arrays keep their contents.
	/// </summary>
	public void clearAllData()
	{
		for (int i = 0; i < 4; i++)
		{
			username[i] = string.Empty;
		}

		connectedCnt = 0;
	} // clearAllData

	public void InitializeConnectedCnt()
	{
		// Unlike clearAllData, this keeps the username slots.
		GameInfo.wifiServerList.roomStatus = 0; // 0 : enter game
		connectedCnt = 0;
	} // InitializeConnectedCnt

	void OnPlayerConnected(NetworkPlayer player)
	{
	} // OnPlayerConnected

	string collectConnectedPlayer()
	{
		string data = null;

		data = _UDPConnectionGUI.getRoomNo().ToString() + "|";
		data = data + _UDPConnectionGUI.getTrackId().ToString() + "|";

		if (_UDPConnectionGUI.getGameStatus() == 1)
		{
			data += "1" + "|";
		}
		else
		{
			data += "0" + "|";
		}

		data = data + connectedCnt.ToString() + "|";

		for (int i = 0; i < 4; i++)
		{
			if (username[i] == null || username[i] == string.Empty)
			{
				data += "||";
			}
			else
			{
				data = data + username[i] + "|";
			}
		}

		for (int i = 0; i < 4; i++)
		{
			data += GameInfo.iNewUserStatus[i];

			if (i < 3)
			{
				data += "|";
			}
		}

		return data;
	} // collectConnectedPlayer

	void sendConnectedPlayer(string playerInf)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if (Network.isServer)
			{
				// Integer division keeps only the hundreds (123 sends 1); the value becomes the
				// last field, index 16.
				int appVersion = GameInfo.gameVersion / 100;
				networkView.RPC("getConnectedPlayer", RPCMode.All, playerInf + "|" + appVersion.ToString());
			}
		}
	} // sendConnectedPlayer

	[RPC]
	void getConnectedPlayer(string playerInf)
	{
		string[] strTmp = playerInf.ToString().Split("|"[0]);

		_UDPConnectionGUI.setRoomNo(int.Parse(strTmp[0]));
		_UDPConnectionGUI.setTrackId(int.Parse(strTmp[1]));

		_UDPConnectionGUI.setGameStatus(int.Parse(strTmp[2]));

		connectedCnt = int.Parse(strTmp[3]);
		_UDPConnectionGUI.setNoConnectedPlayer(connectedCnt);

		int nIndx = 0;
		int nIndxOther = 4;

		// nIndxOther goes up twice per pass, in the inner ++ and in the loop step, so slot i reads
		// fields 4+2i and 5+2i, and the Length-1 bound keeps the version field out. username keeps
		// slot positions, while nIndx packs only entries with a non-empty IP into the GameInfo
		// name and IP arrays.
		for (int i = 0; i < 4 && nIndxOther < strTmp.Length - 1; i++, nIndxOther++)
		{
			username[i] = null;

			if (strTmp[4 + i * 2] != null && strTmp[4 + i * 2] != string.Empty)
			{
				username[i] = strTmp[4 + i * 2] + "|";
				GameInfo.strNewUserName[nIndx] = strTmp[4 + i * 2];
			}

			if (++nIndxOther < strTmp.Length - 1)
			{
				if (strTmp[4 + i * 2 + 1] != null && strTmp[4 + i * 2 + 1] != string.Empty)
				{
					username[i] += strTmp[4 + i * 2 + 1];
					GameInfo.strNewIPAddress[nIndx] = strTmp[4 + i * 2 + 1];

					nIndx++;
				}
			}
		}

		// Clears the packed entries past the last one filled, so players from an earlier message
		// disappear.
		for (; nIndx < 4; nIndx++)
		{
			GameInfo.strNewUserName[nIndx] = string.Empty;
			GameInfo.strNewIPAddress[nIndx] = string.Empty;
		}

		nIndxOther = 12;

		for (int i = 0; i < 4 && nIndxOther < strTmp.Length - 1; i++, nIndxOther++)
		{
			GameInfo.iNewUserStatus[i] = (byte)System.Convert.ToInt32(strTmp[nIndxOther]);
		}

		_UDPConnectionGUI.setGameRoomStart(true);

		// A version mismatch switches the menu only after all the other state has been applied.
		if (GameInfo.gameVersion / 100 != System.Convert.ToInt32(strTmp[strTmp.Length - 1]))
		{
			_multiPlayerController.MenuSwitcher("defferentVersion");
		}

		_effectSounds.AudioPlayer("effect", 24);
	} // getConnectedPlayer

	void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Removes the leaving player's buffered RPCs and network-instantiated objects, so they are
		// not replayed to later joiners or left behind.
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);

		int i = 0;
		int j = 0;

		// If no slot's IP matches, i ends at 4 and neither branch below changes a slot.
		for (; i < 4; i++)
		{
			if (username[i] == null || username[i] == string.Empty)
			{
				continue;
			}

			string[] strTmp = username[i].Split("|"[0]);

			if (strTmp.Length >= 2 && strTmp[1] == player.ipAddress)
			{
				break;
			}
		}

		if (!_UDPConnectionGUI.getStartGameSignal())
		{
			// Before the race starts, later slots move down one place and the last is cleared,
			// keeping the list packed: removing slot 1 from A,B,C leaves A,C,empty,empty.
			j = i;

			for (; j + 1 < 4; j++)
			{
				username[j] = username[j + 1];

				GameInfo.strNewFrogInitData[j] = GameInfo.strNewFrogInitData[j + 1];
				GameInfo.strNewIPAddress[j] = GameInfo.strNewIPAddress[j + 1];
				GameInfo.strNewUserName[j] = GameInfo.strNewUserName[j + 1];
				GameInfo.iNewSkin[j] = GameInfo.iNewSkin[j + 1];
				GameInfo.iNewModel[j] = GameInfo.iNewModel[j + 1];
				GameInfo.iNewLane[j] = GameInfo.iNewLane[j + 1];
				GameInfo.iNewMine[j] = GameInfo.iNewMine[j + 1];
				GameInfo.iNewUserStatus[j] = GameInfo.iNewUserStatus[j + 1];

				username[j + 1] = string.Empty;

				GameInfo.strNewFrogInitData[j + 1] = string.Empty;
				GameInfo.strNewIPAddress[j + 1] = string.Empty;
				GameInfo.strNewUserName[j + 1] = string.Empty;
				GameInfo.iNewSkin[j + 1] = 0;
				GameInfo.iNewModel[j + 1] = 0;
				GameInfo.iNewLane[j + 1] = 0;
				GameInfo.iNewMine[j + 1] = false;
				GameInfo.iNewUserStatus[j + 1] = 0;
			}

			// For slot 3 the shift loop has nothing to move, so the slot is cleared here.
			if (i == 3)
			{
				username[i] = string.Empty;

				GameInfo.strNewFrogInitData[i] = string.Empty;
				GameInfo.strNewIPAddress[i] = string.Empty;
				GameInfo.strNewUserName[i] = string.Empty;
				GameInfo.iNewSkin[i] = 0;
				GameInfo.iNewModel[i] = 0;
				GameInfo.iNewLane[i] = 0;
				GameInfo.iNewMine[i] = false;
				GameInfo.iNewUserStatus[i] = 0;
			}
		}
		else if (_UDPConnectionGUI.getStartGameSignal() && i < 4)
		{
			// After the start, slots must keep their indices, so the slot is only blanked and
			// given status 3, which is also sent to the other peers.
			sendUserStatus((byte)i, 3);
			GameInfo.iNewUserStatus[i] = 3;

			username[i] = string.Empty;

			GameInfo.strNewFrogInitData[i] = string.Empty;
			GameInfo.strNewIPAddress[i] = string.Empty;
			GameInfo.strNewUserName[i] = string.Empty;
			GameInfo.iNewSkin[i] = 0;
			GameInfo.iNewModel[i] = 0;
			GameInfo.iNewLane[i] = 0;
			GameInfo.iNewMine[i] = false;
		}

		// The count drops even when no slot matched, never below 0, and the new lobby state goes
		// to every peer.
		connectedCnt--;
		if (connectedCnt < 0)
		{
			connectedCnt = 0;
		}
		_UDPConnectionGUI.setNoConnectedPlayer(connectedCnt);

		sendConnectedPlayer(collectConnectedPlayer());
	} // OnPlayerDisconnected

	public void clickedStartButton()
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if (Network.isServer)
			{
				// game status
				// 0 : enter game
				// 1 : game start
				// 2 : race complete
				GameInfo.wifiServerList.roomStatus = 1;

				// connected user => status  user => 1 ~ connectedCnt
				for (int i = 0; i < connectedCnt && i < 4; i++)
				{
					GameInfo.iNewUserStatus[i] = 2;
				}

				string userStatus = null;

				// Sends all four statuses as "s0|s1|s2|s3", the format ReadyToRace parses.
				userStatus = GameInfo.iNewUserStatus[0].ToString() + "|" +
							GameInfo.iNewUserStatus[1].ToString() + "|" +
							GameInfo.iNewUserStatus[2].ToString() + "|" +
							GameInfo.iNewUserStatus[3].ToString();

				networkView.RPC("ReadyToRace", RPCMode.All, userStatus);
			}
		}
	} // clickedStartButton

	public void startMultiPlayer()
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if (Network.isServer)
			{
				// With int arguments Random.Range excludes the upper bound, so the index is a
				// valid skyBoxes entry.
				int skyBox = Random.Range(0, _gameEngine.skyBoxes.Length);

				networkView.RPC("startMultiGame", RPCMode.All, connectedCnt, skyBox);
			}
		}
	} // startMultiPlayer 

	public string[] getPlayerInf()
	{
		// A server with a count of 0 registers itself in slot 0 with status 1, just as
		// getConnectedClientIPUserInf does.
		if (connectedCnt == 0 && Network.peerType != NetworkPeerType.Disconnected && Network.isServer)
		{
			string ip = Network.player.ipAddress.ToString();
			string str = GameInfo.myGameData.name + "|" + ip;

			username[0] = str;
			GameInfo.iNewUserStatus[0] = 1;

			connectedCnt = 1;
			_UDPConnectionGUI.setNoConnectedPlayer(connectedCnt);
		}

		string[] playerInf = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };

		for (int i = 0; i < 4; i++)
		{
			if (username[i] != null && username[i] != string.Empty)
			{
				// Each filled slot gives "name|ip|status"; free slots stay empty strings.
				playerInf[i] = username[i] + "|" + GameInfo.iNewUserStatus[i].ToString();
			}
		}

		return playerInf;
	} // getPlayerInf

	public int getPlayerNum()
	{
		if (connectedCnt == 0)
		{
			return 1;
		}

		return connectedCnt;
	} // getPlayerNum

	void OnFailedToConnect()
	{
		_effectSounds.AudioPlayer("effect", 24);
		_multiPlayerController.MenuSwitcher("cancelRoom");
	} // OnFailedToConnect

	void OnConnectedToServer()
	{
		string rpcTXData = GameInfo.myGameData.name + "|" + Network.player.ipAddress.ToString();

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC("getConnectedClientIPUserInf", RPCMode.All, rpcTXData);
		}
	} // OnConnectedToServer

	[RPC]
	void getConnectedClientIPUserInf(string clientInf)
	{
		// Runs on every peer, but only the server broadcasts, and getConnectedPlayer then
		// overwrites every peer's slots with the server's.
		if (connectedCnt == 0 && Network.peerType != NetworkPeerType.Disconnected && Network.isServer)
		{
			string ip = Network.player.ipAddress.ToString();
			string str = GameInfo.myGameData.name + "|" + ip;

			username[0] = str;
			GameInfo.iNewUserStatus[0] = 1;

			connectedCnt++;
			_UDPConnectionGUI.setNoConnectedPlayer(connectedCnt);
		}

		if (connectedCnt < 4)
		{
			// The newcomer normally takes slot connectedCnt (a lone host at count 1 puts it in
			// slot 1); if that slot is taken, the first free slot from 1 up is used, and the count
			// rises even if none is free.
			if (username[connectedCnt] == null || username[connectedCnt] == string.Empty)
			{
				username[connectedCnt] = clientInf;
				GameInfo.iNewUserStatus[connectedCnt] = 1;
			}
			else
			{
				for (int i = 1; i < 4; i++)
				{
					if (username[i] == null || username[i] == string.Empty)
					{
						username[i] = clientInf;
						GameInfo.iNewUserStatus[i] = 1;

						break;
					}
				}
			}

			connectedCnt++;
			_UDPConnectionGUI.setNoConnectedPlayer(connectedCnt);
		}

		sendConnectedPlayer(collectConnectedPlayer());
	} // getConnectedClientIPUserInf

	public void sendUserStatus(byte userId, byte userStatus)
	{
		string strTmp = null;
		GameInfo.iNewUserStatus[userId] = userStatus;

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			// Once race records exist, a third field gives the slot's inGame flag as 1 or 0;
			// before that the message is just "id|status".
			if(GameInfo.iNewNoAttandedPlayer > 0)
			{
				if(GameInfo.gamePlayers[userId].inGame)
				{
					strTmp = userId.ToString() + "|" + userStatus.ToString() + "|1";
				}
				else
				{
					strTmp = userId.ToString() + "|" + userStatus.ToString() + "|0";
				}
			}
			else
			{
				strTmp = userId.ToString() + "|" + userStatus.ToString();
			}

			networkView.RPC("RPC_sendUserStatus", RPCMode.Others, strTmp);
		}
	} // sendUserStatus

	[RPC]
	void RPC_sendUserStatus(string userStatusInf)
	{
		Debug.Log("userStatusInf === " + userStatusInf);
		string[] strTmp = userStatusInf.ToString().Split("|"[0]);

		// Three or more fields also set inGame, two set the status only; ids of 4 or more are
		// ignored.
		if (strTmp.Length >= 3)
		{
			int id = System.Convert.ToInt32(strTmp[0]);
			int status = System.Convert.ToInt32(strTmp[1]);

			if (id < 4)
			{
				GameInfo.iNewUserStatus[id] = (byte)status;

				if (System.Convert.ToInt32(strTmp[2]) == 1)
				{
					GameInfo.gamePlayers[id].inGame = true;
				}
				else
				{
					GameInfo.gamePlayers[id].inGame = false;
				}
			}
		}
		else if(strTmp.Length == 2)
		{
			int id = System.Convert.ToInt32(strTmp[0]);
			int status = System.Convert.ToInt32(strTmp[1]);

			if(id < 4)
			{
				GameInfo.iNewUserStatus[id] = (byte)status;
			}
		}
	} // RPC_sendUserStatus

	public void sendUserStatusDoubleCheck(byte userId, byte userStatus, string localIPAddress)
	{
		string strTmp = null;

		int i = 0;

		for (; i < 4; i++)
		{
			if (username[i] == null || username[i] == string.Empty)
			{
				continue;
			}

			string[] strTmp2 = username[i].Split("|"[0]);

			if (strTmp2.Length >= 2 && strTmp2[1] == localIPAddress)
			{
				break;
			}
		}

		// A slot whose IP matches localIPAddress replaces the given userId; with no match the
		// caller's userId stays.
		if (i < 4)
		{
			userId = (byte)i;
			GameInfo.iNewUserStatus[userId] = userStatus;
		}

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if(GameInfo.iNewNoAttandedPlayer > 0)
			{
				if(GameInfo.gamePlayers[userId].inGame)
				{
					strTmp = userId.ToString() + "|" + userStatus.ToString() + "|1";
				}
				else
				{
					strTmp = userId.ToString() + "|" + userStatus.ToString() + "|0";
				}
			}
			else
			{
				strTmp = userId.ToString() + "|" + userStatus.ToString();
			}

			networkView.RPC("RPC_sendUserStatus", RPCMode.Others, strTmp);
		}
	} // sendUserStatusDoubleCheck

	public void SyncTimer(int tm)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if (Network.isServer)
			{
				networkView.RPC("RPC_SyncTimerClient", RPCMode.Others, tm);
			}
		}
	} // SyncTimer

	[RPC]
	void RPC_SyncTimerClient(int tm)
	{
		// _raceStart is only set in SyncTimeBeforeRace, so that must have run on this peer first.
		StartCoroutine(_raceStart.CountDownClient(tm));
	} // RPC_SyncTimerClient

	public void SyncTimeBeforeRace()
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC("RPC_SyncTimeBeforeRace", RPCMode.All, GameInfo.playerId);
		}

		// The lookup runs even when disconnected.
		GameObject go = GameObject.Find("RaceStart(Clone)");
		_raceStart = (RaceStart)go.GetComponent(typeof(RaceStart));
	} // SyncTimeBeforeRace

	[RPC]
	void RPC_SyncTimeBeforeRace(int id)
	{
		// Marking the same id again does not count it twice.
		GameInfo.MP_Sync[id] = 1;

		int readyPlay = 0;

		for (int i = 0; i < 4; i++)
		{
			readyPlay += GameInfo.MP_Sync[i];
		}

		int nNoPlayers = 0;

		for(int i = 0; i < GameInfo.gamePlayers.Length; i++)
		{
			if(GameInfo.gamePlayers[i].inGame)
			{
				nNoPlayers++;
			}
		}

		// Example: with three players in game and flags 1,1,0,1 the sum is 3, so sync completes;
		// the flag is only ever set to true here.
		if (readyPlay == nNoPlayers)
		{
			GameInfo.MP_SyncComplete = true;
		}
	} // RPC_SyncTimeBeforeRace

	public void SyncRaceResult(int id)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			if (Network.isServer)
			{
				// Only the server fixes the order; the finisher's 0-based rank is its position, so
				// placing [2,0] is sent as "2|0" and player 0 gets rank 1.
				GameInfo.placing.Add(id);
				GameInfo.gamePlayers[id].finished = true;
				GameInfo.gamePlayers[id].record = GameInfo.GetResultTime();

				string tmp = string.Empty;

				for (int i = 0; i < GameInfo.placing.Count; i++)
				{
					if (i > 0)
					{
						tmp += "|";
					}

					tmp += GameInfo.placing[i];
				}

				int rank = GameInfo.placing.Count - 1;

				networkView.RPC(
					"RPC_SyncRaceResult",
					RPCMode.Others,
					id,
					GameInfo.gamePlayers[id].record,
					tmp
				);

				FinishLine _finish = (FinishLine)_gameEngine.finishLine.GetComponent(typeof(FinishLine));
				_finish.FinishRace(id, rank);
			}
		}
	} // SyncRaceResult

	[RPC]
	void RPC_SyncRaceResult(int id, string record, string placing)
	{
		GameInfo.gamePlayers[id].finished = true;
		GameInfo.gamePlayers[id].record = record;

		string[] pl = placing.Split("|"[0]);
		// The whole order is replaced with the server's copy, so the finisher is last and its rank
		// matches the server's.
		GameInfo.placing.Clear();

		for (int i = 0; i < pl.Length; i++)
		{
			int pId = int.Parse(pl[i]);
			GameInfo.placing.Add(pId);
		}

		int rank = GameInfo.placing.Count - 1;

		FinishLine _finish = (FinishLine)_gameEngine.finishLine.GetComponent(typeof(FinishLine));
		_finish.FinishRace(id, rank);
	} // RPC_SyncRaceResult
}
