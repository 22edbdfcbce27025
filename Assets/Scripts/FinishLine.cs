/*
 * Records a racer crossing the finish trigger and updates the saved statistics for the local
 * player. A frog counts only if it is not yet finished and has passed every waypoint. In
 * single-player modes ClosingRace appends it to GameInfo.placing, stamps its time and calls
 * FinishRace with a zero-based place. In multiplayer, the frog id goes to the network loader of
 * the active transport instead, and FinishRace is public so other code can supply the place. For
 * the player's frog, FinishRace updates pipe-separated records in GameInfo.myGameData, saves them
 * with PlayerPrefsX.SetMyGameData and opens the results UI.
 */
using UnityEngine;

//當然選手到達終點時縮要做的事情
public class FinishLine : MonoBehaviour {

	private GameEngine _gameEngine;

	void Start () 
	{
		// The GameEngine is found by the object name "_GameEngine". GameObject.Find returns null
		// when no object has that name, so the GetComponent call would then fail.
		_gameEngine = (GameEngine)GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine));
	}
	
	private void OnTriggerEnter(Collider obj) 
	{
		// Both tags are accepted because FrogPlayer.Start retags the local player's frog from
		// "Frog" to "Player".
		if(obj.gameObject.tag == "Frog" || obj.gameObject.tag == "Player")
		{
			FrogController fc = obj.gameObject.GetComponent(typeof(FrogController)) as FrogController;
			int frogid = fc.frogId;
			// The finished flag stops a second trigger entry from adding the same frog to the
			// placing list twice. getAllwaypoint makes a frog that has not done the lap pass
			// through without effect.
			if(GameInfo.gamePlayers[frogid].finished == false && fc.getAllwaypoint == true)
			{
				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
				{
					ClosingRaceMultiPlayer(frogid);
				}
				else
				{
					ClosingRace(frogid);
				}
				
				
				// Clearing the waypoint progress means crossing the line again has no effect until
				// all waypoints are collected again.
				fc.getAllwaypoint = false;
				fc.currentWaypoint = 0;
			}
		}
	}
	
	//Closing Race
	private void ClosingRace(int frogid)
	{
		GameInfo.placing.Add(frogid);
		GameInfo.gamePlayers[frogid].finished = true;
		GameInfo.gamePlayers[frogid].record = GameInfo.GetResultTime();
		
		// The place is zero-based. The first frog added makes Count 1, which gives place 0.
		int place = GameInfo.placing.Count-1;
		
		FinishRace(frogid, place);
	}
	
	//Closing Multi-Player Race
	private void ClosingRaceMultiPlayer(int frogid)
	{
		switch(GameInfo.MultiPlayerMode)
		{
			case GameInfo.MultiPlayerModes.wifi:
				GameObject wifiObj = GameObject.Find("WiFi_UDP(Clone)");
				NetworkLevelLoad nll = wifiObj.GetComponent(typeof(NetworkLevelLoad)) as NetworkLevelLoad;
				nll.SyncRaceResult(frogid);
				break;
			case GameInfo.MultiPlayerModes.online:
				GameObject onlineObj = GameObject.Find("Online(Clone)");
				OnLine_NetworkLevelLoad onll = onlineObj.GetComponent(typeof(OnLine_NetworkLevelLoad)) as OnLine_NetworkLevelLoad;
				onll.SyncRaceResult(frogid);
				break;
            case GameInfo.MultiPlayerModes.blueTooth:
                GameObject btObj = GameObject.Find("BlueTooth(Clone)");
                BlueTooth_NetworkLevelLoad bnll = btObj.GetComponent(typeof(BlueTooth_NetworkLevelLoad)) as BlueTooth_NetworkLevelLoad;
                bnll.SyncRaceResult(frogid);
                break;
		}
	}
	
	
	public void FinishRace(int frogid, int place)
	{
		GameObject obj = GameInfo.gamePlayers[frogid].frog;
		// ranking is stored one-based, so place 0 becomes ranking 1.
		GameInfo.gamePlayers[frogid].ranking = place + 1;
		if (obj.tag == "Player")
		{
			// place < 1 means only a first place in race mode earns points and can raise the
			// track's difficulty record.
			if(place<1 && GameInfo.RaceMode==GameInfo.RaceModes.race)
			{
				CalculatePoint(place);
				SetTrackRecord(GameInfo.trackId);
			}
			SaveRaceResult(place);
			Instantiate(_gameEngine.GameUI[3]);
			
			//Today Best Time 
			if(place==0 && GameInfo.RaceMode != GameInfo.RaceModes.tutorial)
			{
				CheckBestTime(frogid);
			}
			
			//For Online Score Count
			if(GameInfo.RaceMode==GameInfo.RaceModes.multiPlayer && place<GameInfo.gamePlayers.Length-1 
				&& GameInfo.MultiPlayerMode==GameInfo.MultiPlayerModes.online)
			{
				// The last place is excluded by the condition above. SetPointToServer adds players
				// − rank − 1, so with 4 players ranks 0, 1 and 2 earn 3, 2 and 1.
				SetPointToServer(place);
			}
			
		} else if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
			// In multiplayer, a frog that is not the local player has its FrogAI enabled once it
			// finishes.
			FrogAI ai = obj.gameObject.GetComponent(typeof(FrogAI)) as FrogAI;
			ai.enabled = true;
		}
		return;
	}
	
	
	
	//SetTrackRecord
	private void SetTrackRecord(int id)
	{
		// trackRecord holds one integer per track, separated by "|", at index trackId−1. It keeps
		// the highest Difficulty+1 won. For example, "1|0|0" with Difficulty 1 on track 2 gives 2
		// > 0, so it becomes "1|2|0".
		string[] trackRecord = GameInfo.myGameData.trackRecord.Split("|"[0]);
		int diff1 = int.Parse(trackRecord[id-1]);
		int diff2 = GameInfo.myGameData.Difficulty+1;
		if(diff1<diff2)
		{
			trackRecord[id-1] = diff2.ToString();
			// The array is joined back with "|" in the same order, so the slots of the other
			// tracks are unchanged.
			string tempStr = string.Empty;
			tempStr = trackRecord[0];
			for(int i=1;i<trackRecord.Length;i++)
			{
				tempStr = tempStr + "|" + trackRecord[i];
			}
			GameInfo.myGameData.trackRecord = tempStr;
			PlayerPrefsX.SetMyGameData();
		}
	}
	
	//CheckBestTime
	private void CheckBestTime(int id)
	{		
		// The time string is reduced to six digits from characters 0–1, 3–4 and 6–7. For example,
		// "01:23.45" becomes "012345", which parses to 12345.
		string todayTime = GameInfo.gamePlayers[id].record.Substring(0,2);
		todayTime += GameInfo.gamePlayers[id].record.Substring(3,2);
		todayTime += GameInfo.gamePlayers[id].record.Substring(6,2);
		int todayint = int.Parse(todayTime);
		
		string[] getbestTime = GameInfo.myGameData.bestTime.Split("|"[0]);
		int bestTimeint = 0;
		// A stored "0" means the track has no best time yet. 999999 is above any six-digit value,
		// so the first finish always becomes the best.
		if(getbestTime[GameInfo.trackId-1] == "0")
		{
			bestTimeint = 999999;
		}
		else
		{
			todayTime = getbestTime[GameInfo.trackId-1].Substring(0,2);
			todayTime += getbestTime[GameInfo.trackId-1].Substring(3,2);
			todayTime += getbestTime[GameInfo.trackId-1].Substring(6,2);
			bestTimeint = int.Parse(todayTime);
		}
		
		if(todayint < bestTimeint)
		{
			// The new-record notice appears only when an existing best time is beaten, not on the
			// first recorded time.
			if(getbestTime[GameInfo.trackId-1] != "0")
			{
				GameEngine ge2 = (GameEngine)GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine));
				Instantiate(ge2.popUpNotices[3]);
			}
			
			string tempStr = string.Empty;
			// Left-padding restores six digits before the separators go back in. 12345 becomes
			// "012345", which becomes "01:23.45".
			for(int i=0;i<6-todayint.ToString().Length;i++)
			{
				tempStr += "0";
			}
			tempStr += todayint.ToString();
			
			string bestTimeStr = tempStr.Substring(0,2) + ":";
			bestTimeStr +=  tempStr.Substring(2,2)  + ".";
			bestTimeStr += tempStr.Substring(4,2);
			
			getbestTime[GameInfo.trackId-1] = bestTimeStr;
			string tempStr2 = string.Empty;
			tempStr2 = getbestTime[0];
			for(int i=1;i<getbestTime.Length;i++)
			{
				tempStr2 = tempStr2 + "|" + getbestTime[i];
			}
			GameInfo.myGameData.bestTime = tempStr2;
			
			PlayerPrefsX.SetMyGameData();
		}
	}
	
	//Calculate Point
	private void CalculatePoint(int place)
	{
		// Only place 0 sets any points (300). Case 1 leaves 0, so nothing is added for second
		// place.
		float pointCount=0;
		switch(place)
		{
		case 0:
			pointCount=300;
			break;
		case 1:
			break;
		}
		
		if(pointCount>0)
		{
			// Points are added only when trackId is greater than unLockTour.
			if(GameInfo.trackId>GameInfo.myGameData.unLockTour)
			{
				GameInfo.myGameData.point = GameInfo.myGameData.point + (int)pointCount;
				PlayerPrefsX.SetMyGameData();
			}
		}
	}
	
	//Save Race Result
	private void SaveRaceResult(int place)
	{
		// raceRecord counts 1st, 2nd, 3rd and 4th finishes separated by "|". A two-field record is
		// widened to four fields, with 0 in the new fields, before parsing.
		string[] raceResult = GameInfo.myGameData.raceRecord.Split("|"[0]);
		if(raceResult.Length==2)
		{
			System.Array.Resize(ref raceResult, 4);
			raceResult[2]="0";
			raceResult[3]="0";
		}
		
		int win1st = int.Parse(raceResult[0]);
		int win2nd = int.Parse(raceResult[1]);
		int win3nd = int.Parse(raceResult[2]);
		int win4th = int.Parse(raceResult[3]);
		
		string resultStr = string.Empty;
		// A place of 4 or more matches no case, but the unchanged counts are still written back
		// and saved.
		switch(place)
		{
		case 0:
			win1st = win1st + 1;
			break;
		case 1:
			win2nd = win2nd + 1;
			break;
		case 2:
			win3nd = win3nd + 1;
			break;
		case 3:
			win4th = win4th + 1;
			break;
		}
		
		resultStr = win1st.ToString() + "|" + win2nd.ToString() +"|"+
				win3nd.ToString() +"|"+ win4th.ToString();
		
		GameInfo.myGameData.raceRecord = resultStr;
		PlayerPrefsX.SetMyGameData();
	}
	
	private void SetPointToServer(int rank)
	{
		//player point
		GameInfo.onlinePoint = GameInfo.onlinePoint + (GameInfo.gamePlayers.Length - rank - 1);
		
		// The form is posted with a new WWW request whose response is never read here.
		string url = GameInfo.urlHeader + "SetPoint.php";
		WWWForm form = new WWWForm();
		form.AddField( "login_hash", GameInfo.hashCode );
		form.AddField( "onlineId", GameInfo.myGameData.onlineId );
		form.AddField( "rank", rank );
		form.AddField( "players", GameInfo.gamePlayers.Length );
		new WWW(url, form);
	}
}
