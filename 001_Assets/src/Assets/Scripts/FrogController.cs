using UnityEngine;
using System.Collections;

public class FrogController : MonoBehaviour {
	public int frogId;
	public GameObject rendObj;
	public Vector3[] waypoints;
	public int currentWaypoint;
	public int dropWaypoint;
	public bool getAllwaypoint;
	public bool canApplyTilt;
	public bool outoftrack;
	public bool checkTrack;
	public bool superStatus;
	public bool speedUpStatus;
	public bool speedDownStatus;
	public bool littleStatus;
	public bool netStatus;
	public bool flatStatus;
	public bool inkStatus;
	public bool blockStatus;
	public bool blockCreateOne;
	public bool cureAllStatus;
	public bool beAttackStatus;
	public bool speedDownOne;
	public bool littleOne;
	public bool inkOne;
	public float superStatusTime;
	public float speedUpTime;
	public float speedDownTime;
	public float littleTime;
	public float netTime;
	public float flatTime;
	public float inkTime;

	public void GetWaypoints() {}
	public void FrogMoving(float power, float direction) {}
	public bool InTrouble(string kind) { return false; }
	public void ResetPosition(string kind) {}
	public void InitFrog() {}
	public void PlayReturnSound(int gubun) {}
	public void AudioLoop(string onOff) {}
	public void ProcessNetworkSpeedDownLittleNet(int itemtype, int itemstatus, int usedCureAll) {}
	public void Call_setupRemoveNet() {}
}
