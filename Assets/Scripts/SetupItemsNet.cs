/*
 * Keeps item spawns and pickups in step between networked players through legacy Unity RPCs on
 * this object's networkView, forwarding each message to ItemCreateControl on _GameEngine. The
 * sending methods do nothing when disconnected. ItemsStates and CreateNewOneItem send only from
 * the server. The RPC handlers call the matching ItemCreateControl method on each receiving peer.
 * The item string packs two-digit decimal fields.
 */
using UnityEngine;

public class SetupItemsNet : MonoBehaviour {
	private ItemCreateControl icc;
	
	// Use this for initialization
	void Start () {
		icc = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
	}
	
	
	//====================================
	/**************************************************************************************
	//
    // Check are we server or not
	//
    //    when runing in localmode,reuturn true, otherwise return isServer.
	//
	/**************************************************************************************/
	public bool isServerORnot()
	{
		// A disconnected game counts as local play, so the local player acts as server.
		if(Network.peerType != NetworkPeerType.Disconnected) {
			if(Network.isServer == true) {
				return true;		//return true if we are a Server
			} else {
				return false;
			}
		} else {
			return true;		//Run in Localmode, so you are the Server
		}
	}	

	
	//==================
	public void ItemsStates(string str, Vector3 _position)
	{		
		// The server sends the item layout only to the other peers, and the _position argument is
		// not sent.
		if(Network.peerType != NetworkPeerType.Disconnected && Network.isServer)
		networkView.RPC("setupNetworkItems", RPCMode.Others, str);
	}
	//==================
	//one local to local item(for sun or spirit)
	public void ItemsStatesOnlyOne(string str)
	{
		if(Network.peerType != NetworkPeerType.Disconnected)
		networkView.RPC("setupNetworkItemOnlyOne", RPCMode.Others, str);
	}

	//fro check item
	public void ItemExistCheck(int pos)
	{
		if(Network.peerType != NetworkPeerType.Disconnected)
		networkView.RPC("setupNetworkItemCheck", RPCMode.Others, pos);
	}
	
	//===============
	//get item detail info
	public int GetDetailItem(string rcvItems, int select, int numArray)
	{
		// The first 16 characters hold eight two-digit fields. After them, each item takes four
		// characters, made of two two-digit values picked by select. With numArray 1 and select 1
		// the field is Substring(22, 2). Convert.ToInt32 throws FormatException if the field is
		// not numeric.
		string strOneItemText = rcvItems.Substring(16 + numArray * 4 + select * 2, 2);
		int oneDir = System.Convert.ToInt32(strOneItemText);
		return oneDir;
	}
	
	
	//====================================
	[RPC]
	void setupNetworkItems(string items, NetworkMessageInfo info)
	{
		// Ignored unless the local player is in the race. The first eight two-digit fields fill
		// uniNum[0..7] before the whole string goes to CreateItemsMultiplayer.
		if(GameInfo.gamePlayers[GameInfo.playerId].inGame) {
			ItemCreateControl icc = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
			//--------------------------
			for(int i = 0; i < 8; i++) {
				string tt = items.Substring(i*2, 2);
				icc.uniNum[i] = System.Convert.ToInt32(tt);
			}
			//--------------------------
			icc.CreateItemsMultiplayer(items, false);
		}
	}
	//-------------------------------	
	//Sun and spirit
	[RPC]
	void setupNetworkItemOnlyOne(string str, NetworkMessageInfo info)
	{
		icc.CreateOnlyOneItem(str);
	}
	
	//-------------------------------	
	//Check item
	[RPC]
	void setupNetworkItemCheck(int pos, NetworkMessageInfo info)
	{
		icc.CheckItem(pos);
	}
	
	//=========================================
	public void SendEatItemInfoMulti(int idx)
	{
		// RPCMode.All runs the handler on the sender as well, so the eat is applied locally
		// through the same path as on the other peers. When disconnected, nothing is applied.
		if(Network.peerType != NetworkPeerType.Disconnected)
		networkView.RPC("setupSendEatItemInfoMulti", RPCMode.All, idx);
	}
	//-----------------------------------------
	[RPC]
	void setupSendEatItemInfoMulti(int idx, NetworkMessageInfo info)
	{
		icc.GetEatItemInfo(idx);
	}
	
	
	//===========================
	public void CreateNewOneItem(string str)
	{
		// Only a connected server sends, and RPCMode.All also creates the item on the server
		// itself.
		if(Network.peerType != NetworkPeerType.Disconnected && Network.isServer)
		networkView.RPC("setupCreateNewOneItem", RPCMode.All, str);
	}
	//-----------------------------
	[RPC]
	void setupCreateNewOneItem(string str, NetworkMessageInfo info)
	{
		icc.CreateNewAllOneItem(str);
	}
}
