/*
 * Mirrors item and effect events on frogs to the other peers. Each public method sends an RPC with
 * RPCMode.Others only while connected, so the sender never runs the matching handler. On the
 * receiving side, each [RPC] handler looks up the frog by slot index in GameInfo.gamePlayers. It
 * then passes the arguments to that frog's ItemEffectCreator, ItemController or FrogController, or
 * edits its item collection or status flags directly.
 */
using UnityEngine;

public class SetupItemEffectNet : MonoBehaviour
{
	public void FrogEffectState(string effect, float playTime, int frogId)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupNetworkFrogEffect",
				RPCMode.Others,
				effect,
				playTime,
				frogId
			);
		}
	} // FrogEffectState

	[RPC]
	void setupNetworkFrogEffect
	(string effect, float playTime, int frogId, NetworkMessageInfo info)
	{
		// Unity fills in the trailing NetworkMessageInfo; it is not one of the sent arguments.
		Call_ItemEffect(effect, playTime, frogId);
	} // setupNetworkFrogEffect

	void Call_ItemEffect(string effect, float playTime, int frogId)
	{
		ItemEffectCreator _ItemEffector;
		// GetComponentInChildren also checks the frog object itself before its children.
		_ItemEffector = (ItemEffectCreator)GameInfo.gamePlayers[frogId].frog.GetComponentInChildren(typeof(ItemEffectCreator));
		
		// effect and playTime pass through unchanged, and the third argument is a fixed 2.
		_ItemEffector.Process_ShowItemEffect(effect, playTime, 2);
	} // Call_ItemEffect

	public void ItemApplyNetwork(string action, int attackedFrogId)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			// attackedFrogId names the frog that the action is applied to on every other peer.
			networkView.RPC(
				"setupNetworkItemApply",
				RPCMode.Others,
				action,
				attackedFrogId
			);
		}
	} // ItemApplyNetwork

	[RPC]
	void setupNetworkItemApply(string action, int attackedFrogId, NetworkMessageInfo info)
	{
		// An index outside 0..3 or past the end of gamePlayers is ignored without error, so a
		// stale id from a peer changes nothing.
		if (attackedFrogId >= 0 && attackedFrogId < GameInfo.gamePlayers.Length && attackedFrogId < 4)
		{
			ItemController _ItemController = (ItemController)GameInfo.gamePlayers[attackedFrogId].frog.GetComponent(typeof(ItemController));
			_ItemController.ItemApplyforMultiPlayer(action, attackedFrogId);
		}
	} // setupNetworkItemApply

	public void ResetItemCtrlFlag(string action, int localFrogId)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupNetworkResetItemCtrlFlag",
				RPCMode.Others,
				action,
				localFrogId
			);
		}
	} // ResetItemCtrlFlag

	[RPC]
	void setupNetworkResetItemCtrlFlag(string action, int localFrogId, NetworkMessageInfo info)
	{
		if (localFrogId >= 0 && localFrogId < GameInfo.gamePlayers.Length && localFrogId < 4)
		{
			ItemController _ItemController = (ItemController)GameInfo.gamePlayers[localFrogId].frog.GetComponent(typeof(ItemController));
			_ItemController.ResetItemCtrlFlagforMultiPlayer(action, localFrogId);
		}
	} // setupNetworkResetItemCtrlFlag

	public void CheckOtherStatus(string action, int localFrogId)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupNetworkCheckOtherStatus",
				RPCMode.Others,
				action,
				localFrogId
			);
		}
	} // CheckOtherStatus

	[RPC]
	void setupNetworkCheckOtherStatus(string action, int localFrogId, NetworkMessageInfo info)
	{
		if (localFrogId >= 0 && localFrogId < GameInfo.gamePlayers.Length && localFrogId < 4)
		{
			ItemController _ItemController = (ItemController)GameInfo.gamePlayers[localFrogId].frog.GetComponent(typeof(ItemController));
			_ItemController.multiCheckOtherStatus(action, localFrogId);
		}
	} // setupNetworkCheckOtherStatus

	public void FrogEffectStateSpeedLittleNet(int itemtype, int itemstatus, int usedCureAll, int localFrogId)
	{
		// Packs four ints into one string: 2,1,0,3 gives "2|1|0|3"; the handler needs at least
		// four fields.
		string str = itemtype.ToString() + "|" +
					itemstatus.ToString() + "|" +
					usedCureAll.ToString() + "|" +
					localFrogId.ToString();

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupNetworkFrogEffectStateSpeedLittleNet",
				RPCMode.Others,
				str
			);
		}
	} // FrogEffectStateSpeedLittleNet

	[RPC]
	void setupNetworkFrogEffectStateSpeedLittleNet(string str, NetworkMessageInfo info)
	{
		string[] strTmp = str.ToString().Split("|"[0]);

		if (strTmp.Length >= 4)
		{
			int itemtype = System.Convert.ToInt32(strTmp[0]);
			int itemstatus = System.Convert.ToInt32(strTmp[1]);
			int usedCureAll = System.Convert.ToInt32(strTmp[2]);

			int localFrogId = System.Convert.ToInt32(strTmp[3]);

			// Only the 0..3 range is checked here before gamePlayers is indexed.
			if (localFrogId >= 0 && localFrogId < 4)
			{
				FrogController _frogController = (FrogController)GameInfo.gamePlayers[localFrogId].frog.GetComponentInChildren(typeof(FrogController));
				_frogController.ProcessNetworkSpeedDownLittleNet(itemtype, itemstatus, usedCureAll);
			}
		}
	} // setupNetworkFrogEffectStateSpeedLittleNet

	public void ctrlPlayerNetNetwork(int value, int idx)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupNetworkFrogNet",
				RPCMode.Others,
				value,
				idx
			);
		}
	} // ctrlPlayerNetNetwork

	[RPC]
	void setupNetworkFrogNet(int value, int idx, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			// ItemController is taken from the frog object itself, not its children.
			ItemController _ItemController = (ItemController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController));
			_ItemController.Call_PlayerNetControl(value, idx);
		}
	} // setupNetworkFrogNet

	public void FrogEffectStateRemoveNet(int idx)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"setupRemoveNet",
				RPCMode.Others,
				idx
			);
		}
	} // FrogEffectStateRemoveNet

	[RPC]
	void setupRemoveNet(int idx, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			// FrogController comes from the frog object itself, while
			// setupNetworkFrogEffectStateSpeedLittleNet searches children too.
			FrogController _frogController = (FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController));
			_frogController.Call_setupRemoveNet();
		}
	} // setupRemoveNet

	public void removeItems(int idx, string item)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"RPC_removeItems",
				RPCMode.Others,
				idx,
				item
			);
		}
	} // removeItems

	[RPC]
	void RPC_removeItems(int idx, string item, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			// Only the receiving peer's list changes; removeItems and AddItems keep other peers in
			// step with the caller's list.
			GameInfo.gamePlayers[idx].items.Remove(item);
		}
	} // RPC_removeItems

	public void AddItems(int idx, string item)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"RPC_addItems",
				RPCMode.Others,
				idx,
				item
			);
		}
	} // AddItems

	[RPC]
	void RPC_addItems(int idx, string item, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			GameInfo.gamePlayers[idx].items.Add(item);
		}
	} // RPC_addItems

	public void ItemStausManageMultiPlayer(string action, int idx)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"RPC_ItemStausManageMultiPlayer",
				RPCMode.Others,
				action,
				idx
			);
		}
	} // ItemStausManageMultiPlayer

	[RPC]
	void RPC_ItemStausManageMultiPlayer(string action, int idx, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			// Action codes: "5" sets superStatus, "4" speedUpStatus, "0" cureAllStatus, and "7"
			// both blockCreateOne and blockStatus; any other code does nothing, and flags are only
			// set to true here.
			if (action == "5")
			{
				((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).superStatus = true;
			}
			else if (action == "4")
			{
				((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).speedUpStatus = true;
			}
			else if (action == "0")
			{
				((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).cureAllStatus = true;
			}
			else if (action == "7")
			{
				((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).blockCreateOne = true;
				((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).blockStatus = true;
			}
		}
	} // RPC_ItemStausManageMultiPlayer

	public void SendFlatInfo(int idx)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			networkView.RPC(
				"RPC_SendFlatInfo",
				RPCMode.Others,
				idx
			);
		}
	} // SendFlatInfo

	[RPC]
	void RPC_SendFlatInfo(int idx, NetworkMessageInfo info)
	{
		if (idx >= 0 && idx < GameInfo.gamePlayers.Length && idx < 4)
		{
			((FrogController)GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController))).flatStatus = true;
		}
	} // RPC_SendFlatInfo
}
