/*
 * Mirrors frog animations, jumps and transform corrections across a Bluetooth session. Each public
 * BT* method packs its arguments into one '|'-separated string and hands it to
 * BlueToothEntry.BTsendDataManager, along with this object's name and the name of the matching
 * [RPC] receiver. The receiver splits the string, checks that the frog id indexes
 * GameInfo.gamePlayers, and then applies the change to that frog. The object survives scene loads,
 * and Start must have found the BlueTooth(Clone) entry before any send method is called.
 */
using UnityEngine;

public class BTKnowFrogAnimation : MonoBehaviour {
	BlueToothEntry _BlueToothEntry;
	
	void Awake() {
		// Keeps this component alive across scene loads, so the cached BlueToothEntry reference
		// stays on the same object.
		DontDestroyOnLoad(this);
	}
	
	void Start () {
		_BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BlueToothEntry)) as BlueToothEntry;
		
	}
	
	void Update () {

	}
	
	
	public void BTFrogAniState(string str){
		if(str == "press" || str == "landing" || str == "release"){
			// The string is sent to the other side and also applied locally, so both devices play
			// the same clip.
			_BlueToothEntry.BTsendDataManager(gameObject.name, "BTgetNetworkFrogAnimation", str, true);
			//call local function
			BTgetNetworkFrogAnimation(str);
		}
	}
	
	/// <summary>
	/// Plays the clip on every player's frog, not on a single one, because this payload carries no
	/// frog id.
	/// </summary>
	[RPC] private void BTgetNetworkFrogAnimation(string actionAnimation){
		Debug.Log("getNetworkFrogAnimation  actionAnimation = " + actionAnimation);
		for(int i = 0; i < GameInfo.gamePlayers.Length; i++){
			GameInfo.gamePlayers[i].frog.animation.Play(actionAnimation);
		}
	}
	
	
	public void BTFrogAniStatePlay(string str, int localFrogId){
		if(str == "press" || str == "landing" || str == "release"){
			// Payload "clip|frogId", for example ("landing", 2) gives "landing|2". Unlike
			// BTFrogAniState, nothing is played locally here.
			string _string = str + "|" + localFrogId;
			_BlueToothEntry.BTsendDataManager(gameObject.name, "BTnetworkFrogAniStatePlay", _string, true);
		}
	}
	
	[RPC] private void BTnetworkFrogAniStatePlay(string str){
		string _aniName;
		int _frogId;
		
		string[] words = str.ToString().Split('|');
		// Shorter payloads are ignored without any effect.
		if (words.Length >= 2) {
			_aniName = words[0];
			// An unparsable or out-of-range id stops before any indexing into gamePlayers.
			if(!int.TryParse(words[1], out _frogId) || !IsFrogIndex(_frogId)){
				return;
			}
			// The clip is applied only while the local player (GameInfo.playerId) is still in the
			// game.
			if(GameInfo.gamePlayers[GameInfo.playerId].inGame){
				GameInfo.gamePlayers[_frogId].frog.animation.Play(_aniName);
			}
		}
	}
	
	
	public void BTFrogMovingPlay(float power, float direction, int localFrogId){
		// Payload "power|direction|frogId", for example (3.5, 90, 1) gives "3.5|90|1".
		string _string = power + "|" + direction + "|" + localFrogId;
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTnetworkFrogMovingPlay", _string, true);
	}
	
	[RPC] void BTnetworkFrogMovingPlay(string str){
		float _power1;
		float _direction1;
		int _frogId1;
		
		string[] words1 = str.ToString().Split('|');
		if (words1.Length >= 3) {
			// Convert.ToSingle throws FormatException on a non-numeric field, so the id check
			// below is never reached in that case.
			_power1 = System.Convert.ToSingle(words1[0]);
			_direction1 = System.Convert.ToSingle(words1[1]);
			if(!int.TryParse(words1[2], out _frogId1) || !IsFrogIndex(_frogId1)){
				return;
			}
			
			if(GameInfo.gamePlayers[GameInfo.playerId].inGame){
				(GameInfo.gamePlayers[_frogId1].frog.GetComponent(typeof(FrogController)) as FrogController).FrogMoving(_power1,_direction1);	
			}
		}
	}
	
	
	public void BTFrogPositionSetAgain(Vector3 _localPosition, Quaternion _localRotation, int localFrogId){
		
		string _tempStr;
		
		// Eight fields in a fixed order: position x, y, z, then rotation x, y, z, w, then the frog
		// id. The receiver reads them back by index.
		_tempStr = _localPosition.x + "|" + _localPosition.y + "|" + _localPosition.z + "|";
		_tempStr += _localRotation.x + "|" + _localRotation.y + "|" + _localRotation.z + "|" + _localRotation.w + "|";
		_tempStr += localFrogId;
		
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTnetworkFrogPositionSetAgain", _tempStr, true);
		
	}
	
	[RPC] private void BTnetworkFrogPositionSetAgain(string str){
		
		Vector3 _receivedPosition;
		Quaternion _receivedRotation;
		int _receivedFrogId;

		string[] words = str.ToString().Split('|');
		// Index 7 must exist for the id, which is why at least eight fields are required.
		if (words.Length >= 8) {
			_receivedPosition.x = System.Convert.ToSingle(words[0]);
			_receivedPosition.y = System.Convert.ToSingle(words[1]);
			_receivedPosition.z = System.Convert.ToSingle(words[2]);
			
			_receivedRotation.x =System.Convert.ToSingle(words[3]);
			_receivedRotation.y =System.Convert.ToSingle(words[4]);
			_receivedRotation.z =System.Convert.ToSingle(words[5]);
			_receivedRotation.w =System.Convert.ToSingle(words[6]);
			
			if(!int.TryParse(words[7], out _receivedFrogId) || !IsFrogIndex(_receivedFrogId)){
				return;
			}
			
			if(GameInfo.gamePlayers[GameInfo.playerId].inGame){

				// The position and rotation are written directly to the transform, overwriting the
				// frog's local state.
				GameInfo.gamePlayers[_receivedFrogId].frog.transform.position =  _receivedPosition;
				GameInfo.gamePlayers[_receivedFrogId].frog.transform.rotation =  _receivedRotation;
			}
		}
		
	}
	
	/// <summary>
	/// False when gamePlayers is not yet set, so early messages are dropped instead of throwing.
	/// </summary>
	private static bool IsFrogIndex(int id){
		return GameInfo.gamePlayers != null && id >= 0 && id < GameInfo.gamePlayers.Length;
	}
}
