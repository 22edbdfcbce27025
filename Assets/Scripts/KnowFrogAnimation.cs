/*
 * Each public method sends one local frog event to every other peer by RPC, but only while
 * connected. The matching handler on each receiver checks that the frog index is in range and that
 * the local player is in game. It then replays the event by playing the animation, calling
 * FrogMoving with the same power and direction, or setting the transform.
 */
using UnityEngine;
using System.Collections;

// Wi-Fi / online twin of BTKnowFrogAnimation: the own frog's animation, hop and landing place,
// sent to the other players over this object's NetworkView.
public class KnowFrogAnimation : MonoBehaviour {
	
	public void FrogAniStatePlay(string str, int localFrogId){
		// Only these three animation names are sent; any other name is dropped.
		if(str == "press" || str == "landing" || str == "release"){
			if(Network.peerType != NetworkPeerType.Disconnected)
				networkView.RPC("networkFrogAniStatePlay", RPCMode.Others, str, localFrogId);
		}
	}
	
	[RPC] private void networkFrogAniStatePlay(string aniName, int frogId){
		if(!IsFrogIndex(frogId)){
			return;
		}
		if(GameInfo.gamePlayers[GameInfo.playerId].inGame){
			GameInfo.gamePlayers[frogId].frog.animation.Play(aniName);
		}
	}
	
	
	public void FrogMovingPlay(float power, float direction, int localFrogId){
		if(Network.peerType != NetworkPeerType.Disconnected)
			networkView.RPC("networkFrogMovingPlay", RPCMode.Others, power, direction, localFrogId);
	}
	
	[RPC] private void networkFrogMovingPlay(float power, float direction, int frogId){
		if(!IsFrogIndex(frogId)){
			return;
		}
		// The receiver simulates the hop itself from the same inputs instead of receiving
		// positions every frame.
		if(GameInfo.gamePlayers[GameInfo.playerId].inGame){
			(GameInfo.gamePlayers[frogId].frog.GetComponent(typeof(FrogController)) as FrogController).FrogMoving(power, direction);
		}
	}
	
	
	public void FrogPositionSetAgain(Vector3 _localPosition, Quaternion _localRotation, int localFrogId){
		if(Network.peerType != NetworkPeerType.Disconnected)
			networkView.RPC("networkFrogPositionSetAgain", RPCMode.Others, _localPosition, _localRotation, localFrogId);
	}
	
	[RPC] private void networkFrogPositionSetAgain(Vector3 _receivedPosition, Quaternion _receivedRotation, int frogId){
		if(!IsFrogIndex(frogId)){
			return;
		}
		if(GameInfo.gamePlayers[GameInfo.playerId].inGame){
			GameInfo.gamePlayers[frogId].frog.transform.position = _receivedPosition;
			GameInfo.gamePlayers[frogId].frog.transform.rotation = _receivedRotation;
		}
	}
	
	/// <summary>
	/// Ids outside gamePlayers, or a missing array, are ignored.
	/// </summary>
	private static bool IsFrogIndex(int id){
		return GameInfo.gamePlayers != null && id >= 0 && id < GameInfo.gamePlayers.Length;
	}
}
