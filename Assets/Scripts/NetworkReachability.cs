/*
 * Shows the msg popup and closes the current multiplayer session when a counter check succeeds.
 * MoniteringNetwork checks NetCheckCnt every five seconds; once it equals 1, it starts PopUpMsg
 * and leaves the loop. PopUpMsg clears the menus and waits three seconds. It then disconnects the
 * WiFi or online connection that matches GameInfo.MultiPlayerMode, returns to the main menu, and
 * destroys both the popup and this object.
 */
using UnityEngine;
using System.Collections;
public class NetworkReachability : MonoBehaviour {
	
	private MultiPlayerController _multiPlayerController;
	
	public GameObject msg;
	
	void Start()
	{
		
		GameObject gameEngine = GameObject.Find("_GameEngine");
		_multiPlayerController = gameEngine.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		
		StartCoroutine(MoniteringNetwork());
		
	}

	IEnumerator MoniteringNetwork()
	{
		int NetCheckCnt = 0;
		// Unity's Object bool conversion turns false once this component is destroyed, so the loop
		// ends together with the object.
		while(this)
		{
			
			if(NetCheckCnt == 1)
			{
				StartCoroutine(PopUpMsg()); 
				break;
			}		
			
			yield return new WaitForSeconds(5);
		}
	}
	
	IEnumerator PopUpMsg()
	{
		Instantiate(msg);
		_multiPlayerController.ClearMenuObj("all");
		
		yield return new WaitForSeconds(3);
		
		Debug.Log("================= GameInfo.MultiPlayerMode = "+GameInfo.MultiPlayerMode);
		
		// Disconnection
		if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.wifi)
		{
			if(GameObject.Find("WiFi_UDP(Clone)"))
			{
				UDPConnectionGUI _UDPConnectionGUI = GameObject.Find("WiFi_UDP(Clone)").GetComponent(typeof(UDPConnectionGUI)) as UDPConnectionGUI;
			 	_UDPConnectionGUI.disconnectWIFI_UDPServer();
				_UDPConnectionGUI.disconnectWIFI_UDPClient();
			}
		}else if(GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online)
		{
			if(GameObject.Find("Online(Clone)"))
			{
				OnLine_MasterServer _OnLine_MasterServer = GameObject.Find("Online(Clone)").GetComponent(typeof(OnLine_MasterServer)) as OnLine_MasterServer;
				_OnLine_MasterServer.DisconnectServer();
			}
		}
		_multiPlayerController.MenuSwitcher("main");
		// Instantiate names its copy after the prefab plus "(Clone)", so this finds the popup
		// created at the start of PopUpMsg.
		GameObject clone = GameObject.Find(msg.name+"(Clone)");
		Destroy(clone);
		
		Destroy(gameObject);
	}
}
