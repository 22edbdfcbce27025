/*
 * Turns a tap on this object's GUI texture into an item used against the frog in myFrog. Update
 * reacts to touches that begin inside the texture's screen rectangle while the game is not paused.
 * TargetClickHandler then reads the player's ItemController and takes the first item flag that is
 * set, in a fixed order: speed-down, net, little, ink, each at levels 1 to 3. It applies that item
 * by name to the target frog's ItemController.
 */
using UnityEngine;

public class AimTargetControl : MonoBehaviour {
	ItemController icPlayer;
	ItemController icForg;
	RaycastHit hit = new RaycastHit();
	bool canTouch;
	bool isTutorial;
	
	public GameObject myFrog;

	void Start () {
		if(GameInfo.RaceMode == GameInfo.RaceModes.tutorial) {
			isTutorial = true;
		} else {
			isTutorial = false;
		}
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
		 	// Only the Began phase counts, so holding a finger on the target fires once per touch,
		 	// not once per frame.
		 	if(touch.phase == TouchPhase.Began){
				if(guiTexture.GetScreenRect().Contains(touch.position)){
					if(GameInfo.gameState != GameInfo.GameStates.pause) {
				    	TargetClickHandler();
					}
				}
			} 
		}
	}
	
	
	//-----------------------------------
	private bool CheckTouchPosition(float _x, float _y){
		// Returns false when the point lies in x 0–0.15, y 0–0.3 with dPad 0, or in x 0.8–1, y
		// 0–0.3 with dPad 1. For example, (0.1, 0.2) with dPad 0 gives false. For any other dPad
		// value, canTouch keeps its previous value.
		if(GameInfo.dPad == 0) {
			if(_x > 0f && _x < 0.15f && _y > 0f && _y < 0.3f) {	// DPad
				canTouch = false;
			} else {
				canTouch = true;
			}
		} else if(GameInfo.dPad == 1) {
			if(_x > 0.8f && _x < 1f && _y > 0f && _y < 0.3f) {	// DPad
				canTouch = false;
			} else {
				canTouch = true;
			}
		}
		return canTouch;
	}
	
	//----------------------------
	private void TargetClickHandler(){
		icPlayer = GameEngine._itemController;
		icForg = myFrog.GetComponent(typeof(ItemController)) as ItemController;
		
		if(icPlayer.speedDown1) {
			icForg.ItemApply("SpeedDown1");
		} else if(icPlayer.speedDown2) {
			icForg.ItemApply("SpeedDown2");
		} else if(icPlayer.speedDown3) {
			icForg.ItemApply("SpeedDown3");
		//--------------------------
		} else if(icPlayer.net1 && !isTutorial) {
			icForg.ItemApply("Net1");
		} else if(icPlayer.net2) {
			icForg.ItemApply("Net2");
		} else if(icPlayer.net3) {
			icForg.ItemApply("Net3");
		//---------------------------
		} else if(icPlayer.little1) {
			icForg.ItemApply("Little1");
		} else if(icPlayer.little2) {
			icForg.ItemApply("Little2");
		} else if(icPlayer.little3) {
			icForg.ItemApply("Little3");
		//--------------------------
		} else if(icPlayer.ink1) {
			icForg.ItemApply("Ink1");
		} else if(icPlayer.ink2) {
			icForg.ItemApply("Ink2");
		} else if(icPlayer.ink3) {
			icForg.ItemApply("Ink3");
		}
	}
}
