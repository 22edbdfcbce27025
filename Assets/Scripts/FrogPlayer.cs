/*
 * Controls one frog's hopping and recovery. DPadKeepDown/DPadUp perform a press-and-release hop
 * and DPadLeapMove performs a one-step leap. Both play animations, mirror them to the network in
 * multiplayer, and call fc.FrogMoving with a power value. While frogKeepMove or frogKeepLeapMove
 * is set, Update keeps starting HopTiming or HopLeapTiming. canPress gates each new hop and is
 * restored only when a landing is detected in Update. Update also handles the sweat effect,
 * upside-down and out-of-track recovery through camera flags, and WrongWay runs as a coroutine
 * that shows a wrong-way marker.
 */
using UnityEngine;
using System.Collections;

public class FrogPlayer : MonoBehaviour 
{
	private bool landing;
	public bool isPress;
	public bool canMove;
	public bool canPress = true;
	public float maxTorque = 7.0f;
	
	private float pressTime;
	
	private float torqueY;
	private float frogDirection;
	
	public bool frogKeepMove;
	private bool frogMoveOne = true;
	public float frogAutoTime;
	
	public bool frogKeepLeapMove;
	private bool frogLeapMoveOne = true;
	
	private float uvX;
	private float uvY;
	private FrogController fc;
	private ItemController ic;
	private GameEngine ge;
	
	public bool temp;
	private CameraControl cc;
	
	
	//Left Right Move
	public float leftMaxPos = 7.0f;
	public float rightMaxPos = 156.0f;
	
	private float minX;
	private float maxX;
	private float minY;
	private float maxY;

	public bool canCamControl;
	private bool checkOne = true;
	
	
	private float upsidedownTime;
	private float outoftrackTime;
	
	
	private KnowFrogAnimation kfa;
    private BTKnowFrogAnimation btkfa;
	
	public GameObject wrongWayPreFeb;
	private GameObject _wrongWayObj;
	private int _wrongChkPoint;
	private bool _wrongWay;
	
	
	
	public GameObject swetPrefab;
	private GameObject saveSwetPrefab;
	public GameObject frogEffectPosition;
	private bool showSwet;
	private float showSwetTime;
	public bool stopSwet;
	private bool oneCreateSwet = true;
	
	public bool isHop;
	public bool isLeap;
	private bool isTrack;

    private float delayTime;
    private float delayLeapTime;
	private float delayGapTime;
	
   	void Start() 
	{
		// The animation is stopped and set to Once so each Play call runs its clip a single time.
		animation.Stop();
		animation.wrapMode = WrapMode.Once;
		
		canCamControl = true;
		fc = (FrogController)gameObject.GetComponent(typeof(FrogController));
		fc.canApplyTilt = true;
		ic = (ItemController)gameObject.GetComponent(typeof(ItemController));
		
		//Camera
		cc = (CameraControl)GameObject.Find("MainCamera").GetComponent(typeof(CameraControl));
		
		ge = (GameEngine)GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine));
		
		if(GameInfo.CheckGamePlayer(fc.frogId))
		{
			// The "Player" tag marks the local player's frog. FinishLine uses it to save results.
			gameObject.tag = "Player";
		}
		
		//Multi Player
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			switch(GameInfo.MultiPlayerMode)
			{
    			case GameInfo.MultiPlayerModes.wifi:
    				kfa = (KnowFrogAnimation)GameObject.Find("WiFi_UDP(Clone)").GetComponent(typeof(KnowFrogAnimation));
    				break;
    			case GameInfo.MultiPlayerModes.online:
    				kfa = (KnowFrogAnimation)GameObject.Find("Online(Clone)").GetComponent(typeof(KnowFrogAnimation));
    				break;
                case GameInfo.MultiPlayerModes.blueTooth:
                    btkfa = (BTKnowFrogAnimation)GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BTKnowFrogAnimation));
                    break;
			}
			
		}
		
		//Set Lane
		switch(GameInfo.gamePlayers[0].model)
		{
			// The lane bounds are chosen from player 0's model. Any other model value leaves all
			// four bounds at 0.
			case 0:
				minX = 130.0f;
				maxX = 151.0f;
				minY = 170.0f;
				maxY = 198.0f;
				break;
			case 1:
				minX = 68.0f;
				maxX = 95.0f;
				minY = 90.0f;
				maxY = 150.0f;
				break;
			case 2:
				minX = 49.0f;
				maxX = 92.0f;
				minY = 90.0f;
				maxY = 150.0f;
				break;
		}
		
		//Camera Position
		cc.cameraReposition = true;
		
		// Started once. It loops every 0.5 s until this frog has finished.
		StartCoroutine(WrongWay());

	}
	
	void Update() 
	{
		if(rigidbody.velocity.sqrMagnitude < 0.2f)
		{
			// A hop ends when the frog is nearly still (squared speed < 0.2), a landing is pending
			// and it touches track. Only then does canPress become true again.
			if(landing == true && isTrack  && GameInfo.CheckGameStatus(0))
			{
				//"landing" animation is just the animation of the frog pulling its hind legs
				animation.Play("landing");
				//Multi-Player
				networkFrogAction("landing");
				canPress = true;
				landing = false;
			}
		}
		
		//Keep Move Once Hold When Reach End Point
		if(frogKeepMove == true)
		{
			if(fc.InTrouble("upsidedown") == false)
			{
				if(GameInfo.gameState == GameInfo.GameStates.play)
				{
					// frogAutoTime grows while the hop is held. DPadUp reads it to choose the
					// power value.
					frogAutoTime += Time.deltaTime;
					showSwetTime += Time.deltaTime;
					// frogMoveOne stops a second HopTiming from starting while one is pending.
					// HopTiming sets it back to true when it finishes.
					if(canPress == true && frogMoveOne == true)
					{
						frogMoveOne = false;
						StartCoroutine(HopTiming(0.2f));
					}
					
					if(GameInfo.RaceMode != GameInfo.RaceModes.multiPlayer && GameInfo.osVersion==1)
					{
						// The sweat effect is created once after more than 7 s of continuous
						// holding, and only outside multiplayer when osVersion is 1.
						if(showSwetTime > 7 && oneCreateSwet==true)
						{
							oneCreateSwet = false;
							saveSwetPrefab = (GameObject)Instantiate(swetPrefab);
							showSwet = true;
							stopSwet = false;
						}
						
						if(showSwet==true && saveSwetPrefab!=null)
						{
							saveSwetPrefab.transform.position = frogEffectPosition.transform.position;
						}
					}
				}
			}
		}
		else
		{
			// Letting go clears the held-time counters and removes any sweat effect.
			if(GameInfo.RaceMode != GameInfo.RaceModes.multiPlayer && GameInfo.osVersion==1)
			{
				if(saveSwetPrefab!=null)
				{
					Destroy (saveSwetPrefab);
				}
				showSwet = false;
				oneCreateSwet = true;
				frogAutoTime = 0;
				showSwetTime = 0;
			}
		}
		
		//Keep Leap Move Once Hold When Reach End Point
		if(frogKeepLeapMove == true && GameInfo.gameState == GameInfo.GameStates.play)
		{
			if(canPress == true && frogLeapMoveOne == true)
			{
				frogLeapMoveOne = false;
				StartCoroutine(HopLeapTiming(1.0f));
			}
		}
		
		//Item controll Shower
		if((fc.superStatus || fc.speedUpStatus) || (fc.speedDownStatus || fc.littleStatus))
		{
			if(saveSwetPrefab!=null)
			{
				Destroy (saveSwetPrefab);
			}
			showSwet = false;
			oneCreateSwet = true;
			showSwetTime = 0;
			frogAutoTime = 0.5f;
			
		}
		if(fc.netStatus || fc.flatStatus)
		{
			// Net or flat status pins frogAutoTime to 0, which means the 2001 value on release.
			// isTrack is set so the landing check can still pass.
			frogAutoTime = 0;
			if(saveSwetPrefab!=null)
			{
				Destroy (saveSwetPrefab);
			}
			showSwet = false;
			oneCreateSwet = true;
			showSwetTime = 0;
			isTrack = true;
		}
		
		
		if(stopSwet)
		{
			if(saveSwetPrefab!=null)
			{
				Destroy (saveSwetPrefab);
			}
			showSwet = false;
			stopSwet = false;
			
			oneCreateSwet = true;
			showSwetTime = 0;
		}
		
		
		//Upsidedown Or In Trouble
		if(rigidbody.velocity.sqrMagnitude < 0.1f)
		{
			// Once the frog is still and upright, the camera is returned to normal and
			// upsidedownTime restarts.
			if(fc.InTrouble("upsidedown") == false)
			{
				//check back to not in trouble
				DisableComponent();
				upsidedownTime = 0.0f;
			}
			else if(checkOne == true)
			{
				upsidedownTime += Time.deltaTime;
				cc.cameraReposition = false;
				cc.cameraMoveForFlip = true;
				// After 1 s upside down (and not out of track), the frog is reset once. checkOne
				// stays false until DisableComponent runs on an upright, still frame.
				if(upsidedownTime >=1 && fc.outoftrack == false)
				{
					fc.ResetPosition("upsidedown");
					checkOne = false;
					
					stopSwet = true;
					frogAutoTime = 0.1f;
				}
			} 
			
			if(fc.outoftrack==true)
			{
				cc.cameraReposition = false;
				cc.cameraMoveForFlip = true;
				outoftrackTime += Time.deltaTime;
				// A still frog that stays out of track for 2 s is reset. Leaving that state clears
				// the timer.
				if(outoftrackTime >=2.0f)
				{
					outoftrackTime=0;
					fc.ResetPosition("outoftrack");
				}
			}
			else
			{
				outoftrackTime=0;
			}
		}
		
		if(GameInfo.gameState == GameInfo.GameStates.finish)
		{
			if(saveSwetPrefab!=null)
			{
				Destroy (saveSwetPrefab);
			}
		}
		
		if(frogKeepMove==false && frogKeepLeapMove==false)
		{
			// When no automatic hop is active, isTrack is forced true so the landing check is not
			// blocked.
			isTrack=true;
		}
	}
	
	
	
	//Wrong  Way   WrongWay    
	IEnumerator WrongWay () 
	{
		// _wrongChkPoint holds the furthest dropWaypoint seen. If dropWaypoint falls more than 1
		// below it, the marker appears. For example, 5 against 3 gives a gap of 2.
		while(true)
		{
			if(GameInfo.gamePlayers[fc.frogId].finished) {
				Destroy(_wrongWayObj);
				break;
			}
			if(_wrongChkPoint > fc.dropWaypoint) {
				if(_wrongChkPoint - fc.dropWaypoint > 1 && !_wrongWay) {
					_wrongWay = true;
					_wrongWayObj = (GameObject)Instantiate(wrongWayPreFeb);
				}
			}
			else {
				if(!_wrongWay) {
					_wrongChkPoint = fc.dropWaypoint;
				}
			}
			
			if(_wrongWay) {
				int lookPoint = fc.currentWaypoint;
				// Past the last waypoint, the target wraps to waypoint 0.
				if(lookPoint >= fc.waypoints.Length) {
					lookPoint = 0;
				}
				Vector3 targetDir = fc.waypoints[lookPoint] - transform.position;
				Vector3 forward = transform.forward;
				float angle = Vector3.Angle(targetDir, forward);
				// Facing within 60° of the next waypoint clears the marker and restarts tracking
				// from the current dropWaypoint.
				if(angle < 60) {
					_wrongWay = false;
					Destroy(_wrongWayObj);
					_wrongWayObj = null;
					_wrongChkPoint = fc.dropWaypoint;
				}
			}
			
			yield return new WaitForSeconds (0.5f);
		}
		// Runs only after the loop exits on finish, to remove any sweat effect still shown.
		if(showSwet==true && saveSwetPrefab!=null)
		{
			Destroy (saveSwetPrefab);
			showSwet = false;
			oneCreateSwet = true;
			showSwetTime = 0;
		}
	}
	
	
	//暫定 流行跳的手法
	IEnumerator HopTiming(float timing) 
	{
		if (frogKeepMove == true)
		{
			// The wait before pressing depends on item status: 0.25 s for super or speed-up, 0.2 s
			// for speed-down or little, and 0.1 s otherwise.
			if(fc.superStatus)
			{
				delayTime=0.25f;
			}
			else if(fc.speedUpStatus)
			{
				delayTime=0.25f;
			}
			else if(fc.speedDownStatus)
			{
				delayTime=0.2f;
			}
			else if(fc.littleStatus)
			{
				delayTime=0.2f;
			}
			else
			{
				delayTime=0.1f;
			}
			
			yield return new WaitForSeconds(delayTime);
			DPadKeepDown();
			yield return new WaitForSeconds(0.05f);
			// canMove is forced true before DPadUp because DPadUp does nothing while canMove is
			// false.
			canMove = true;
			DPadUp();
			frogMoveOne = true;
		}
	}
	
	IEnumerator HopLeapTiming(float timing) 
	{
		if (frogKeepLeapMove == true)
		{
			//Haptic Time
			delayLeapTime=1.5f;
			delayGapTime=0.05f;
			
			if(fc.superStatus)
			{
				delayLeapTime=0.25f;
				delayGapTime=0.25f;
			}
			else if(fc.speedUpStatus)
			{
				delayLeapTime=0.25f;
				delayGapTime=0.25f;
			}
			else if(fc.speedDownStatus)
			{
				delayLeapTime=0.2f;
				delayGapTime=0.2f;
			}
			else if(fc.littleStatus)
			{
				delayLeapTime=0.2f;
				delayGapTime=0.2f;
			}
			
			yield return new WaitForSeconds(delayGapTime);
			DPadLeapMove();
			yield return new WaitForSeconds(delayLeapTime);
			canMove = true;
			
			frogLeapMoveOne = true;
		}
	}
	
	//StartLine 的出發方式
	public void SetCanApplyTilt(bool boo)
	{
		// Passes the flag to FrogController, which Start set to true.
		fc.canApplyTilt = boo;
	}
	
	//沒有翻車時要做的事情
	private void DisableComponent()
	{
		// Restores the normal camera and re-arms the one-time upside-down reset.
		cc.cameraReposition = true;
		cc.cameraMoveForFlip = false;
		checkOne = true;
	}
	
	//先放這個地方，ResetPosition 長在FrogController 裡面
	public void setRightPosition()
	{
		fc.ResetPosition("upsidedown");
		DisableComponent();
	}
	
	private void networkFrogAction(string action)
	{
		//Only Send Own Frog 's Animation
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			
			// The id sent is the local player's slot from getLocalFrogID, not this frog's
			// fc.frogId. The message is skipped when no local player is found.
			int currentID = getLocalFrogID();
			if(currentID == -1)
				return;
			
			switch(GameInfo.MultiPlayerMode)
			{
			case GameInfo.MultiPlayerModes.wifi:
			case GameInfo.MultiPlayerModes.online:
				kfa.FrogAniStatePlay(action,currentID);
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				btkfa.BTFrogAniStatePlay(action,currentID);
				break;
			default:
				break;
			}
			
			// A landing also sends the local frog's local position and rotation, except while
			// netStatus is set.
			if(action=="landing")
			{
				Vector3 sPos = GameInfo.gamePlayers[currentID].frog.transform.localPosition;
				Quaternion sRot = GameInfo.gamePlayers[currentID].frog.transform.localRotation;
				switch(GameInfo.MultiPlayerMode)
				{
					case GameInfo.MultiPlayerModes.wifi:
					case GameInfo.MultiPlayerModes.online:
						if(fc.netStatus==false)
						{
							kfa.FrogPositionSetAgain(sPos,sRot,currentID);
						}
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						if(fc.netStatus==false)
						{
							btkfa.BTFrogPositionSetAgain(sPos,sRot,currentID);
						}
						break;
				}
			}
		}
	}
	
	private void networkFrogMoving(float power, float direction)
	{
		//Only Send Own Frog 's Animation
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			
			int currentID = getLocalFrogID();
			if(currentID == -1)
				return;
			
			switch(GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
				case GameInfo.MultiPlayerModes.online:
					kfa.FrogMovingPlay(power,direction,currentID);
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					btkfa.BTFrogMovingPlay(power,direction, currentID);
					break;
				default:
					break;
			}
		}
	}
	
	private int getLocalFrogID()
	{
		// Scans at most the first iNewNoAttandedPlayer slots, and never past 4, for rule "player".
		// If the count is 3 and the player is in slot 1, it returns 1. If no slot matches, the
		// loop ends at 3 or 4 and −1 is returned.
		int currentID = 0;
		for(currentID = 0; currentID < GameInfo.iNewNoAttandedPlayer; currentID++)
		{
			if(currentID >= 4)
			{
				break;
			}
			if(GameInfo.gamePlayers[currentID].rule == "player")
			{
				break;
			}
		}
		if(currentID == GameInfo.iNewNoAttandedPlayer)
		{
			return -1;
		}
		if(currentID == 4)
		{
			return -1;
		}
		return currentID;
	}
	
	//按下
	public void DPadKeepDown()
	{
		animation.Play("press");
		//for multi-player
		networkFrogAction("press");
		
		isTrack=false;
		
		// Press state is set 0.05 s later by AniMoveTiming, which also marks a landing as pending.
		StartCoroutine(AniMoveTiming());
	}
	
	IEnumerator AniMoveTiming() 
	{
		yield return new WaitForSeconds(0.05f);
		isPress = true;
		canMove = true;
		cc.pressStatus = true;
		landing = true;
	}
	
	//直接跳的手法
	public void DPadLeapMove()
	{
		animation.Play("press");
		//for multi-player
		networkFrogAction("press");
		
		isTrack=false;
		
		StartCoroutine(AniTiming());
		
	}
	//毫秒處理
	IEnumerator AniTiming() 
	{
		// Clearing these blocks another press or release during the leap wind-up. canPress returns
		// only through the landing check in Update.
		isPress = false;
		canMove = false;
		canPress = false;
		// The wind-up is 0.2 s with any item status and 0.3 s otherwise.
		float gapTime=0.2f;
		

		if(fc.superStatus)
		{
			//item Times
			gapTime=0.2f;
		}
		else if(fc.speedUpStatus)
		{
			gapTime=0.2f;
		}
		else if(fc.speedDownStatus)
		{
			gapTime=0.2f;
		}
		else if(fc.littleStatus)
		{
			gapTime=0.2f;
		}
		else
		{
			//original times
			gapTime=0.3f;
		}
		
		yield return new WaitForSeconds(gapTime);
		if(GameInfo.CheckGameStatus(0))
		{
			// Leap power is 1000 with Super, 10 with SpeedUp and 1 otherwise, in the current
			// frogDirection.
			if(ic.ItemStatus("Super"))
			{
				fc.FrogMoving(1000f,frogDirection);
				networkFrogMoving(1000f, frogDirection);
			}
			else if(ic.ItemStatus("SpeedUp"))
			{
				fc.FrogMoving(10f,frogDirection);
				networkFrogMoving(10f, frogDirection);
			}
			else
			{
				fc.FrogMoving(1f,frogDirection);
				networkFrogMoving(1f, frogDirection);
			}
			
			animation.Play("release");
			//for multi-player
			networkFrogAction("release");
		}
		
		// landing is set even if the game status check fails, so Update can still restore
		// canPress.
		landing = true;
	}
	
	//放開
	public void DPadUp()
	{
		if(canMove == true)
		{
			cc.pressStatus = false;
			//Super Item
			if(GameInfo.CheckGameStatus(0))
			{
				// Super and SpeedUp use fixed values with direction 0. Otherwise frogAutoTime
				// picks a value in 0.25 s steps. For example, 0.6 gives 2003, 1.0 or more gives
				// 0.1, and a negative value such as −0.2 gives 2001.
				if(ic.ItemStatus("Super"))
				{
					fc.FrogMoving(3f,0f);
					networkFrogMoving(3f, 0f);
				}
				else if(ic.ItemStatus("SpeedUp"))
				{
					fc.FrogMoving(10f,0f);
					networkFrogMoving(10f, 0f);
				}
				else if(frogAutoTime < 0.25f)
				{
					fc.FrogMoving(2001,frogDirection);
					networkFrogMoving(2001, frogDirection);
				}
				else if(frogAutoTime >= 0.25f && frogAutoTime < 0.5f)
				{
					fc.FrogMoving(2002,frogDirection);
					networkFrogMoving(2002, frogDirection);
				}
				else if(frogAutoTime >= 0.5f && frogAutoTime < 0.75f)
				{	
					fc.FrogMoving(2003,frogDirection);
					networkFrogMoving(2003, frogDirection);
				}
				else if(frogAutoTime >= 0.75f && frogAutoTime < 1.0f)
				{
					fc.FrogMoving(2004,frogDirection);
					networkFrogMoving(2004, frogDirection);
				}
				else if(frogAutoTime >= 1f)
				{
					fc.FrogMoving(0.1f,frogDirection);
					networkFrogMoving(0.1f, frogDirection);
				}
			}
			
			if(GameInfo.CheckGameStatus(0))
			{
				animation.Play("release");
				//for multi-player
				networkFrogAction("release");
				landing = true;
				
				// Release clears the press state. Another hop can start only after Update detects
				// the landing.
				isPress = false;
				pressTime = 0;
				canMove = false;
				canPress = false;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(GameInfo.gameState == GameInfo.GameStates.play)
		{
			if(collision.gameObject.tag == "Track")
			{
				// Touching the track enables the landing check in Update.
				isTrack=true;
				if(fc.outoftrack)
				{
					Debug.Log("outoftrack");
				}
			}
			
			if(collision.gameObject.tag == "Frog")
			{
				// Hitting another frog sets the held time to 0.3, which gives the 2002 value, and
				// removes the sweat effect.
				frogAutoTime = 0.3f;
				isTrack=true;
				stopSwet = true;
			}
			
			if(collision.gameObject.tag == "OutOfTrack")
			{
				// Going out of track sets the held time to −0.2, so the first 2001 step lasts an
				// extra 0.2 s.
				frogAutoTime = -0.2f;
				
				stopSwet = true;
			}
		}
	}
}
