using UnityEngine;
using System.Collections;

public class OnLine_NetworkLevelLoad : MonoBehaviour {
	public void OLclickedStartButton() {}
	public void OLstartMultiPlayer() {}
	public void OLsendUserStatus(byte userId, int userStatus, int extra) {}
	public void SyncTimeBeforeRace() {}
	public void SyncTimer(int tm) {}
	public void SyncRaceResult(int frogid) {}
	public int OLgetPlayerNum() { return 0; }
}
