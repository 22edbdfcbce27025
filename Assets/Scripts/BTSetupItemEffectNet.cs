/*
 * Relays item effects and item-state flags between the players of a Bluetooth multiplayer race.
 * Each public sender packs its arguments into one "|"-separated string and passes it to
 * BlueToothEntry.BTsendDataManager with the name of the matching [RPC] receiver. On each other
 * peer that receiver splits the string and converts the fields back. It then calls into the
 * indexed player's ItemEffectCreator, ItemController or FrogController, or edits
 * GameInfo.gamePlayers directly. Most receivers ignore an index below 0, at or above 4, or past
 * the end of gamePlayers. The BlueToothEntry reference is found in Start, so no sender can run
 * before Start has.
 */
using UnityEngine;

public class BTSetupItemEffectNet : MonoBehaviour 
{    
    /// <summary>
    /// Set once in Start; every sender in this class goes through it.
    /// </summary>
    private BlueToothEntry _BlueToothEntry;
    
    void Start() {
        // GameObject.Find returns null when no object with this name exists, so the Bluetooth
        // entry object must already be in the scene when this component starts.
        _BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BlueToothEntry)) as BlueToothEntry;
    }
    
    // 유저효과 아이템
    public void BTFrogEffectState(string effect, float playTime, int frogId){
        // Wire format "effect|playTime|frogId"; for example, effect "x", 2.5 and frog 1 give
        // "x|2.5|1". An effect name containing "|" would shift the fields on the receiving side.
        string str = effect +"|" + playTime.ToString()+"|" + frogId.ToString(); 
        
		// BTsendDataManager uses RPCMode.Others, so only the other peers show the effect; nothing
		// is applied on the sending device here.
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupNetworkFrogEffect", str, true);
    }    
    
    // 유저효과 아이템
    [RPC]
    void BTsetupNetworkFrogEffect(string str)
    {
        string effect;
        float playTime;
        int  frogId;

        // "|"[0] is the char '|'. Fields past the third are ignored, and fewer than three make the
        // call do nothing. Convert.ToSingle and Convert.ToInt32 throw on text that is not a
        // number.
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 3) 
        {                        
            effect = splitString[0];
            playTime = System.Convert.ToSingle(splitString[1]);
            frogId = System.Convert.ToInt32(splitString[2]);
             
			// Checked after parsing: a receiver whose own player has left the game drops the
			// effect.
			if(GameInfo.gamePlayers[GameInfo.playerId].inGame == false) return;
			
			BTCall_ItemEffect(effect, playTime, frogId);
        }
    }
    
    // 유저효과 아이템
    void BTCall_ItemEffect(string effect, float playTime, int frogId)
    {
        // frogId picks whose frog shows the effect and is used as received, with no range check;
        // the creator may sit on the frog or any of its children.
        ItemEffectCreator itemEffectCreator = GameInfo.gamePlayers[frogId].frog.GetComponentInChildren(typeof(ItemEffectCreator)) as ItemEffectCreator;
        
        // 유저효과는 현재 show2를 이용 LocalPlayeridx를 2로 해서 보냄
        // 멀티의 경우 localPlayeridx는 서버는 1이고 나머지 클라이언트는 2이다..
        itemEffectCreator.Process_ShowItemEffect(effect, playTime, 2);
    }
    
    
    //아이템 적용 불가 상태 작성
    // true는 적용가능, false는 적용 불가능
    public void BTItemApplyNetwork(string action, int attackedFrogId){
        // Wire format "action|attackedFrogId".
        string str = action + "|" + attackedFrogId.ToString(); 
        
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupNetworkItemApply", str, true);
    }    
    
    
    //아이템 적용 불가 상태 작성
    // true는 적용가능, false는 적용 불가능
    [RPC]
    void BTsetupNetworkItemApply(string str)
	{
		string action;
		int attackedFrogId;
		
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {                        
            action = splitString[0];
            attackedFrogId = System.Convert.ToInt32(splitString[1]);
          
            // 아이템의 적용 액션 동작..                        
            Debug.Log("SetupEffectNet.cs ----- setupNetworkItemApply   =========  action = " + action + " // attackedFrogId = " + attackedFrogId);
            
			// The index must be at least 0, inside gamePlayers and below 4, or nothing is applied;
			// the Debug.Log above still runs for rejected indices.
			if(attackedFrogId >= 0 && attackedFrogId < GameInfo.gamePlayers.Length && attackedFrogId < 
			   4)
			{
				// The ItemController is taken from the attacked frog object itself, not its
				// children, and receives the index again as its second argument.
				ItemController itemController = GameInfo.gamePlayers[attackedFrogId].frog.GetComponent(typeof(ItemController)) as ItemController;            
            	itemController.ItemApplyforMultiPlayer(action, attackedFrogId);
            }

        }
    }
    
    
    //아이템 적용 초기 플래그 설정
    // true는 적용가능, false는 적용 불가능
    public void BTResetItemCtrlFlag(string action, int localFrogId){
        // Same "action|id" format as BTItemApplyNetwork, routed to the reset receiver instead.
        string str = action + "|" + localFrogId.ToString(); 
        
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupNetworkResetItemCtrlFlag", str, true);
    }    
    
    
    //아이템 적용 초기 플래그 설정
    // true는 적용가능, false는 적용 불가능
    [RPC]
    void BTsetupNetworkResetItemCtrlFlag(string str)
	{
		string action;
		int localFrogId;
		
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {                        
            action = splitString[0];
            localFrogId = System.Convert.ToInt32(splitString[1]);
          
			if(localFrogId >= 0 && localFrogId < GameInfo.gamePlayers.Length && 
			   localFrogId < 4)
			{
				ItemController itemController = GameInfo.gamePlayers[localFrogId].frog.GetComponent(typeof(ItemController)) as ItemController;            
            	itemController.ResetItemCtrlFlagforMultiPlayer(action, localFrogId);
            }
            
        }
    }
    
    // 힌트, 끈끈이, 벽돌, 기본효과 - 멀티 미사일 맞은 후 상태 처리
    // true는 적용가능, false는 적용 불가능
    public void BTFrogEffectStateSpeedLittleNet(int itemtype, int itemstatus, int usedCureAll, int localFrogId){
        // Four integers, "itemtype|itemstatus|usedCureAll|localFrogId"; for example, 3, 1, 0, 2
        // give "3|1|0|2".
        string str = itemtype.ToString()+"|" + itemstatus.ToString() + "|" + usedCureAll.ToString() + "|" + localFrogId.ToString(); 
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupNetworkFrogEffectStateSpeedLittleNet", str, true);    
        
        // Unlike the other senders, this one also runs the receiver locally, because
        // RPCMode.Others excludes the caller. The sender's own game applies the same state change,
        // and it does so even when BTsendDataManager drops the send.
        BTsetupNetworkFrogEffectStateSpeedLittleNet(str);
    }
    
    
	// 힌트, 끈끈이, 벽돌, 기본효과
    [RPC]
    void BTsetupNetworkFrogEffectStateSpeedLittleNet(string str)
	{
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 4) 
        {            
            int itemtype = 0;
            int itemstatus = 0;
            int usedCureAll = 0; //원래 모두치료제 체크 
            int localFrogId = 0;
            
            itemtype = System.Convert.ToInt32(splitString[0]);
            itemstatus = System.Convert.ToInt32(splitString[1]);
            usedCureAll = System.Convert.ToInt32(splitString[2]);
            localFrogId = System.Convert.ToInt32(splitString[3]);
            
			// Only the 0 to 3 range is checked here; the length of gamePlayers is not.
			if(localFrogId >= 0 &&  localFrogId < 4)
			{
				// GetComponentInChildren, so the FrogController may be on the frog or any child of
				// it.
				FrogController frogController = GameInfo.gamePlayers[localFrogId].frog.GetComponentInChildren(typeof(FrogController)) as FrogController;            
				frogController.ProcessNetworkSpeedDownLittleNet(itemtype, itemstatus, usedCureAll);
            }
        }

	}    
    
    
    
    
    //플레이어 5초간 정지 
    public void BTctrlPlayerNetNetwork(int value, int idx){
        // Wire format "value|idx".
        string str = value.ToString()+"|" + idx.ToString();
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupNetworkFrogNet", str, true);    
    }  
    
    [RPC]    
    void BTsetupNetworkFrogNet(string str)
	{
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {            
            int     value            = System.Convert.ToInt32(splitString[0]);
            int     idx             = System.Convert.ToInt32(splitString[1]);
                
			if(idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
			{
				ItemController itemController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;            
            	itemController.Call_PlayerNetControl(value, idx);
			}
        }
    }
    
    // 1초간 상하체 분리 
    public void BTFrogEffectStateRemoveNet(int idx){
        // The whole payload is the index, with no separator.
        string str = idx.ToString();
		_BlueToothEntry.BTsendDataManager(gameObject.name, "BTsetupRemoveNet", str, true);
    }
    
    
	[RPC]
	// 동네북
    void BTsetupRemoveNet(string str)
	{
        // The string is converted whole, since the sender adds no "|".
        int idx = System.Convert.ToInt32(str);
		
		if(idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
        	frogController.Call_setupRemoveNet();
        }
    }
    
    public void BTremoveItems(int idx, string item){    
        // Wire format "idx|item". On receipt only the second field is used as the item, so text
        // after a second "|" is lost.
        string str = idx.ToString() +  "|" + item;
        _BlueToothEntry.BTsendDataManager(gameObject.name, "BTRPC_removeItems", str, true);
    }
    
    
    [RPC]
    void BTRPC_removeItems(string str)
	{
		int idx;
		string item;
		
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {                        
            idx = System.Convert.ToInt32(splitString[0]);
            item = splitString[1];
            
            if(idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
			{
            	// Removes the named entry from that player's items collection.
            	GameInfo.gamePlayers[idx].items.Remove(item);
			}
        }
    }
    
    /// <summary>
    /// Sender for BTRPC_ItemStausManageMultiPlayer below, with the format "action|idx".
    /// </summary>
    public void BTItemStausManageMultiPlayer(string action, int idx){
        string strAction = action + "|" + idx.ToString();
        _BlueToothEntry.BTsendDataManager(gameObject.name, "BTRPC_ItemStausManageMultiPlayer", strAction, true); 
    }
    
    
    /// <summary>
    /// The payload is just the player index.
    /// </summary>
    public void SendFlatInfo(int idx){
        string strAction = idx.ToString();
        _BlueToothEntry.BTsendDataManager(gameObject.name, "BTRPC_SendFlatInfo", strAction, true); 
    }
    [RPC]
    void BTRPC_SendFlatInfo(string str){
		// int.Parse throws on text that is not a number, and the index is used without a range
		// check.
		int idx = int.Parse(str); 
		FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
        frogController.flatStatus = true; 
    }
        
    
    
    
    [RPC]
	// 동네북2
    void BTRPC_ItemStausManageMultiPlayer(string str)
	{
		string action;
		int idx;
		
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {                        
            action = splitString[0];
            idx = System.Convert.ToInt32(splitString[1]);          
          
            if(idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
			{
	            // Action codes are compared as strings. "5", "4" and "0" each raise one
	            // FrogController flag, "7" raises two, and any other code leaves the frog
	            // unchanged. Flags are only set to true here.
	            if(action == "5") // 수퍼마리오
				{                       
	                FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
	                frogController.superStatus = true; 
	
	            }else if(action == "4"){ // 이속상승
				  	FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
	                frogController.speedUpStatus = true; 
	            }else if(action == "0"){ // 수퍼치료
				  	FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
	                frogController.cureAllStatus = true; 
	            }else if(action == "7"){ // 시야방해
				  	FrogController frogController = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
	                frogController.blockCreateOne = true; 
	                frogController.blockStatus = true; 
	            }
            }
        }
    }
    
    public void CheckOtherStatus(string action, int localFrogId){
        string str = action + "|" + localFrogId.ToString(); 
        
		// This receiver name has no BT prefix; it must match setupNetworkBTCheckOtherStatus
		// exactly, or no method will handle the RPC.
		_BlueToothEntry.BTsendDataManager(gameObject.name, "setupNetworkBTCheckOtherStatus", str, true);
    }    
    
    
  
    [RPC]
    void setupNetworkBTCheckOtherStatus(string str)
	{
		string  action;
		int     localFrogId;
		
        string[] splitString = str.ToString().Split("|"[0]);        
        if(splitString.Length >= 2) 
        {                        
            action = splitString[0];
            localFrogId = System.Convert.ToInt32(splitString[1]);
          
			if(localFrogId >= 0 && localFrogId < GameInfo.gamePlayers.Length && 
			   localFrogId < 4)
			{
				ItemController itemController = GameInfo.gamePlayers[localFrogId].frog.GetComponent(typeof(ItemController)) as ItemController;            
            	itemController.multiCheckOtherStatus(action, localFrogId);
            }
        }
    }    
    
    
}
