using UnityEngine;
using System.Collections;

// The online twin of NetworkLevelLoad (on the Online prefab, beside OnLine_MasterServer): a joining client
// asks the owner for the room (version check) and sends who it is; the owner's start and ready signal,
// lanes, user status, countdown and finish are synchronised over RPC; an owner that is gone is flagged.
public class OnLine_NetworkLevelLoad : MonoBehaviour {
	GameEngine _gameEngine;
	MultiPlayerController _multiPlayerController;
	EffectSounds _effectSounds;
	OnLine_MasterServer _OnLine_MasterServer;
	RaceStart _raceStart;

	void Awake () {
		// Puts this view's RPCs in network group 1.
		networkView.group = 1;
	}

	void Start () {
		GameObject gameController = GameObject.Find("_GameEngine");
		_gameEngine = gameController.GetComponent(typeof(GameEngine)) as GameEngine;
		_multiPlayerController = gameController.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		_effectSounds = gameController.GetComponent(typeof(EffectSounds)) as EffectSounds;
		_OnLine_MasterServer = GetComponent(typeof(OnLine_MasterServer)) as OnLine_MasterServer;
	}

	void OnConnectedToServer () {
		_OnLine_MasterServer.INeedServerInformation();
		_OnLine_MasterServer.OLWhoAmI();
	}

	void OnFailedToConnect () {
		_effectSounds.AudioPlayer("effect", 24);
		_multiPlayerController.MenuSwitcher("cancelRoom");
	}

	void OnDisconnectedFromServer () {
		// 0: in another's room; the owner sets 1 before leaving its own
		if (_OnLine_MasterServer.GetOwnerExit() == 0) {
			// 2 marks that the room's owner left while this peer was a guest; an owner's own 1 is
			// left as it is.
			_OnLine_MasterServer.SetOwnerExit(2);
		}
	}

	void OnPlayerDisconnected (NetworkPlayer player) {
		// Clears the leaver's buffered RPCs so later joiners do not replay them, then removes the
		// objects it network-instantiated.
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
		// Only visitor slots 1 to 3 are matched; the first hit is removed on the others by RPC and
		// here directly.
		for (int i = 1; i < 4; i++) {
			if (GameInfo.strNewIPAddress[i] == player.ipAddress) {
				networkView.RPC("OLdeleteOnlyOneVisitor", RPCMode.Others, player.ipAddress);
				_OnLine_MasterServer.OLdeleteOnlyOneVisitor(player.ipAddress);
				break;
			}
		}
	}

	void RegisterRoom (int roomStatus) {
		// Listed with comment "ip|userName|roomNo" and description "trackId|status", e.g. "3|1"
		// for track 3 once the race has begun.
		MasterServer.RegisterHost("HopRace",
			GameInfo.OnLineServerList.serverIP + "|" + GameInfo.OnLineServerList.serverUserName + "|" + GameInfo.OnLineServerList.roomNo.ToString(),
			GameInfo.OnLineServerList.trackId.ToString() + "|" + roomStatus.ToString());
	}

	public void OLclickedStartButton () {
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isServer) {
			// room status 0 : enter game, 1 : game start
			GameInfo.OnLineServerList.roomStatus = 1;
			// Registering again replaces the listing, so the lobby shows the room as started.
			RegisterRoom(1);
			for (int i = 0; i < 4; i++) {
				if (GameInfo.strNewUserName[i] != null && GameInfo.strNewUserName[i] != string.Empty) {
					GameInfo.iNewUserStatus[i] = 2;
				}
			}
			// Four slot statuses, e.g. "2|2|0|0" with two named players.
			string userStatus = GameInfo.iNewUserStatus[0].ToString() + "|" + GameInfo.iNewUserStatus[1].ToString() + "|" +
				GameInfo.iNewUserStatus[2].ToString() + "|" + GameInfo.iNewUserStatus[3].ToString();
			networkView.RPC("OLReadyToRace", RPCMode.All, userStatus);
		}
	}

	[RPC]
	void OLReadyToRace (string userStatus) {
		string[] userStTmp = userStatus.Split('|');
		// At most four fields are read; slots without a field keep their value.
		for (int i = 0; i < userStTmp.Length && i < 4; i++) {
			GameInfo.iNewUserStatus[i] = (byte)System.Convert.ToInt32(userStTmp[i]);
		}
		_OnLine_MasterServer.OLsetStartGameSignal(true);
	}

	public void OLstartMultiPlayer () {
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isServer) {
			// Unity's integer Random.Range excludes the maximum, so with 5 skyboxes the pick is 0
			// to 4, the same on every peer.
			int skyBox = Random.Range(0, _gameEngine.skyBoxes.Length);
			networkView.RPC("OLstartMultiGame", RPCMode.All, GameInfo.OnLineServerList.playerNo, skyBox);
		}
	}

	[RPC]
	void OLstartMultiGame (int noConnectedPlayer, int skybox) {
		GameInfo.skyBox = skybox;
		if (Network.peerType != NetworkPeerType.Disconnected) {
			string rpcTXData = Network.player.ipAddress + "|" + GameInfo.myGameData.onlineId + "|" +
				GameInfo.myGameData.skin.ToString() + "|" + GameInfo.myGameData.model.ToString() + "|" + GameInfo.onlinePoint.ToString();
			// Each peer broadcasts its own "ip|onlineId|skin|model|points"; every peer stores them
			// in arrival order, but only the server's list is sent on.
			networkView.RPC("OLcallCheckTimingServerClient", RPCMode.All, noConnectedPlayer, rpcTXData);
		}
	}

	[RPC]
	void OLcallCheckTimingServerClient (int noPlayer, string recvBuffer) {
		// Keeps no more entries than noPlayer, and never more than four.
		if (GameInfo.iNewNoAttandedPlayer < 4 && GameInfo.iNewNoAttandedPlayer < noPlayer) {
			GameInfo.strNewFrogInitData[GameInfo.iNewNoAttandedPlayer++] = recvBuffer;
		}
		if (GameInfo.iNewNoAttandedPlayer >= noPlayer && Network.isServer) {
			string sendData = string.Empty;
			for (int i = 0; i < noPlayer && i < 4; i++) {
				if (i > 0) {
					sendData += ">";
				}
				// Entries are joined by '>', fields by '|', with a lane appended, e.g.
				// "ip|name|1|0|120|2>ip|name|...", so no field may contain either sign.
				sendData = sendData + GameInfo.strNewFrogInitData[i] + "|" + _gameEngine.GetRaceLane(100).ToString();
			}
			networkView.RPC("OLcallStartGameEngineMultiplayer", RPCMode.All, noPlayer, sendData);
		}
	}

	[RPC]
	void OLcallStartGameEngineMultiplayer (int noPlayer, string totalFrogInitData) {
		string[] sTmp = totalFrogInitData.Split('>');
		string ipAddress = Network.player.ipAddress;

		for (int i = 0; i < noPlayer && i < 4; i++) {
			string[] initTmp = sTmp[i].Split('|');
			GameInfo.iNewMine[i] = false;
			// An entry without exactly six fields is skipped but stays marked not mine.
			if (initTmp.Length == 6) {
				// The local frog is found by this peer's address.
				if (initTmp[0] == ipAddress) {
					GameInfo.iNewMine[i] = true;
				}
				GameInfo.strNewIPAddress[i] = initTmp[0];
				GameInfo.strNewUserName[i] = initTmp[1];
				GameInfo.iNewSkin[i] = (byte)System.Convert.ToInt32(initTmp[2]);
				GameInfo.iNewModel[i] = (byte)System.Convert.ToInt32(initTmp[3]);
				GameInfo.iNewPoint[i] = System.Convert.ToInt32(initTmp[4]);
				GameInfo.iNewLane[i] = (byte)System.Convert.ToInt32(initTmp[5]);
				GameInfo.iNewUserStatus[i] = 2;
				GameInfo.iNewUserStatusonlyOnLine[i] = 0;
			}
		}
		_multiPlayerController.ResetlocalMenuId();
		_gameEngine.InstallGameUIStuffs();
	}

	public void OLsendUserStatus (byte userId, int userStatus, int onlineStatus) {
		GameInfo.iNewUserStatus[userId] = (byte)userStatus;
		GameInfo.iNewUserStatusonlyOnLine[userId] = (byte)onlineStatus;
		if (Network.peerType != NetworkPeerType.Disconnected) {
			// The server lists the room as open (0) again when a user's status becomes 1.
			if (Network.isServer && userStatus == 1) {
				RegisterRoom(0);
			}
			networkView.RPC("RPC_OLsendUserStatus", RPCMode.Others, userId.ToString() + "|" + userStatus.ToString() + "|" + onlineStatus.ToString());
		}
	}

	[RPC]
	void RPC_OLsendUserStatus (string userStatusInf) {
		string[] strTmp = userStatusInf.Split('|');
		int id = System.Convert.ToInt32(strTmp[0]);
		// Ids of 4 or more are ignored.
		if (id < 4) {
			GameInfo.iNewUserStatus[id] = (byte)System.Convert.ToInt32(strTmp[1]);
			GameInfo.iNewUserStatusonlyOnLine[id] = (byte)System.Convert.ToInt32(strTmp[2]);
		}
	}

	public int OLgetPlayerNum () {
		return GameInfo.OnLineServerList.playerNo;
	}

	public void SyncTimer (int tm) {
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isServer) {
			networkView.RPC("RPC_OLSyncTimerClient", RPCMode.Others, tm);
		}
	}

	[RPC]
	void RPC_OLSyncTimerClient (int tm) {
		// _raceStart is set only by SyncTimeBeforeRace, so that must have run on this client
		// before the countdown arrives.
		StartCoroutine(_raceStart.CountDownClient(tm));
	}

	public void SyncTimeBeforeRace () {
		if (Network.peerType != NetworkPeerType.Disconnected) {
			networkView.RPC("RPC_OLSyncTimeBeforeRace", RPCMode.All, GameInfo.playerId);
		}
		// The RaceStart clone must already exist when this runs.
		_raceStart = GameObject.Find("RaceStart(Clone)").GetComponent(typeof(RaceStart)) as RaceStart;
	}

	[RPC]
	void RPC_OLSyncTimeBeforeRace (int id) {
		// Setting 1 rather than adding counts a repeated report once; with players 0, 1 and 2 in
		// game, sync completes when all three have reported.
		GameInfo.MP_Sync[id] = 1;
		int readyPlay = 0;
		for (int i = 0; i < 4; i++) {
			readyPlay += GameInfo.MP_Sync[i];
		}
		int nNoPlayers = 0;
		for (int i = 0; i < GameInfo.gamePlayers.Length; i++) {
			if (GameInfo.gamePlayers[i].inGame) {
				nNoPlayers++;
			}
		}
		if (readyPlay == nNoPlayers) {
			GameInfo.MP_SyncComplete = true;
		}
	}

	public void SyncRaceResult (int id) {
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isServer) {
			// Only the server decides placing; a finisher's place is its index in the list, so the
			// first is 0.
			GameInfo.placing.Add(id);
			GameInfo.gamePlayers[id].finished = true;
			GameInfo.gamePlayers[id].record = GameInfo.GetResultTime();
			string tmp = string.Empty;
			// e.g. "2|0|3" when players 2, 0 and 3 have finished in that order.
			for (int i = 0; i < GameInfo.placing.Count; i++) {
				if (i > 0) {
					tmp += "|";
				}
				tmp += GameInfo.placing[i];
			}
			networkView.RPC("RPC_OLSyncRaceResult", RPCMode.Others, id, GameInfo.gamePlayers[id].record, tmp);
			FinishLine _finish = _gameEngine.finishLine.GetComponent(typeof(FinishLine)) as FinishLine;
			_finish.FinishRace(id, GameInfo.placing.Count - 1);
		}
	}

	[RPC]
	void RPC_OLSyncRaceResult (int id, string record, string placing) {
		GameInfo.gamePlayers[id].finished = true;
		GameInfo.gamePlayers[id].record = record;
		string[] pl = placing.Split('|');
		// The whole list is replaced by the server's, so every peer has the same order.
		GameInfo.placing.Clear();
		for (int i = 0; i < pl.Length; i++) {
			GameInfo.placing.Add(int.Parse(pl[i]));
		}
		FinishLine _finish = _gameEngine.finishLine.GetComponent(typeof(FinishLine)) as FinishLine;
		_finish.FinishRace(id, GameInfo.placing.Count - 1);
	}
}
