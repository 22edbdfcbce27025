/*
 * Carries item-board state between the Bluetooth room owner and the other peers and hands what
 * arrives to the ItemCreateControl on "_GameEngine". The owner broadcasts the full item string or
 * single items, and receivers decode them and pass them on. Both lookups in Start must succeed
 * before anything is sent or received.
 */
using UnityEngine;

public class BTSetupItemsNet : MonoBehaviour{
	
	private BlueToothEntry _BlueToothEntry;
    private ItemCreateControl icc;
    
	void Start(){
		_BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BlueToothEntry)) as BlueToothEntry;
        icc = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
	}
    
    /// <summary>
    /// Just mirrors GameInfo.bt_Owner.
    /// </summary>
    public bool BTisServerORnot(){
		if(GameInfo.bt_Owner) 
			return true;
		else 
			return false;
	}
    
    
   	// 전체 아이템 상태보냄
    public void BTItemsStates(string str, byte numItem, Vector3 _position){
		if(GameInfo.bt_Owner){ 
			// Sent only by the owner, and only when numItem is not 1.
			if(numItem != 1)
			{	
				_BlueToothEntry.BTsendDataManager(gameObject.name, "setupNetworkItems", str, true);
			}	
		}
	}
    
	public void BTItemsStatesOnlyOne(string str)
	{
		_BlueToothEntry.BTsendDataManager(gameObject.name, "setupNetworkItemOnlyOne", str, true);
	}
    
    public int BTGetDetailItem(string rcvItems, int select, int numArray){
      	// The offset 16 skips the eight two-digit values that setupNetworkItems reads, and each
      	// later group is 4 characters. For example, numArray 2 with select 1 reads characters 26
      	// and 27.
      	string sItem = rcvItems.Substring(16 + numArray*4 + select*2, 2);
      	int nItem = System.Convert.ToInt32(sItem);
       	return nItem;
	}
 
 	// 3DPopupBoard 에서 아이템 체크
    public void ItemExistCheck(int pos)
    {
        //클리인트에서 서버로 물어보고 데이터 전송 
       string strPos = pos.ToString();
		_BlueToothEntry.BTsendDataManager(gameObject.name, "setupNetworkItemCheck", strPos, true);
    }
    
    public void CreateNewOneItem(string str){
   		if(Network.peerType != NetworkPeerType.Disconnected && GameInfo.bt_Owner){
   			_BlueToothEntry.BTsendDataManager(gameObject.name, "setupCreateNewOneItem", str, true);
   		}
    }
    
    
    [RPC]
	void setupCreateNewOneItem(string str, NetworkMessageInfo info) {
        //서버로 부터 데이터 수신 
		icc.CreateNewAllOneItem(str);
	}
    
    
    [RPC]
	void setupNetworkItems(string items) {
		if(GameInfo.gamePlayers[GameInfo.playerId].inGame == false) return;
		
        ItemCreateControl icc = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
        
        // The first 16 characters are eight two-digit numbers copied into uniNum before the whole
        // string is handed on.
        for(int i=0;i<8;i++){
           string sItem = items.Substring(i*2, 2);
           icc.uniNum[i] = System.Convert.ToInt32(sItem);
        }
        icc.CreateItemsMultiplayer(items, false);
	}
    
    
	[RPC]
	void setupNetworkItemOnlyOne(string str)
	{
		icc.CreateOnlyOneItem(str);
	}
    
    [RPC]
	void setupNetworkItemCheck(string str)
	{
		// OK, 아이템 보드 보여줌 : NO, 없음? 그냥 지나감
		icc.CheckItem(System.Convert.ToInt32(str));
	}
    
    public void SendEatItemInfoMulti(int idx)
    {
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
        	// Uses this object's networkView directly and sends an int, so it bypasses
        	// BlueToothEntry's disconnect flag and its clearing of buffered RPCs.
        	networkView.RPC("setupSendEatItemInfoMulti", RPCMode.Others, idx);
		}
    }
    
    [RPC]
	void setupSendEatItemInfoMulti(int idx, NetworkMessageInfo info) {
        icc.GetEatItemInfo(idx);
    }
	
}
