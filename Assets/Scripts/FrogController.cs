/*
 * Moves a frog in physics-driven hops and tracks its progress along the track's waypoint legs.
 * FrogMoving turns a power code and the active effects into a hop distance, adds distance/hopTime
 * to hopSpeed, and starts Hop unless one is already running, so a call made mid-hop speeds up the
 * current hop. FixedUpdate applies tilt, stills the frog between hops, moves currentWaypoint
 * forward or back by projecting onto legs, writes the race distance into GameInfo.gamePlayers,
 * then runs the effect timers. GetWaypoints must run before FixedUpdate, since it fills waypoints
 * and startPos.
 */
using UnityEngine;
using System.Collections;

// Moves a frog along the track: the hops, tilt steering, waypoint progress and race distance,
// the way back onto the track, item box pickup and the item effects' timers (0 starts, 8 ends).
public class FrogController : MonoBehaviour {
	public int frogId;
	public GameObject rendObj;
	public Vector3[] waypoints;
	public int currentWaypoint;
	public int dropWaypoint;
	public bool getAllwaypoint;
	public bool canApplyTilt;
	public bool outoftrack;
	public bool checkTrack = true;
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

	private const float hopTime = 0.4f;
	private Vector3 startPos;
	private float groundY;
	private float hopSpeed;
	private bool hopping;
	private ItemController ic;
	private ItemEffectCreator iec;
	private FrogEyeTexAni eye;
	private EffectSounds sounds;

	void Awake() {
		ic = GetComponent(typeof(ItemController)) as ItemController;
		iec = GetComponentInChildren(typeof(ItemEffectCreator)) as ItemEffectCreator;
		eye = GetComponentInChildren(typeof(FrogEyeTexAni)) as FrogEyeTexAni;
		sounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
	}

	// The track's waypoints: the children of GameEngine.waypointContainer, in order.
	public void GetWaypoints() {
		// GetComponentsInChildren returns the container's own Transform first, so index 0 is
		// skipped and the array is one shorter.
		Component[] points = (GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine)) as GameEngine).waypointContainer.GetComponentsInChildren(typeof(Transform));
		waypoints = new Vector3[points.Length - 1];
		for(int i = 1; i < points.Length; i++) {
			waypoints[i - 1] = points[i].transform.position;
		}
		startPos = transform.position;
		currentWaypoint = 0;
		dropWaypoint = 0;
		getAllwaypoint = false;
	}

	// A hop along the frog's facing, turned first by direction degrees. power: 2001-2004 charge tiers,
	// 0.1 full run, 1 leap, 10 speed-up hop, 3 super push, 1000 super leap, 200 the drop at the start.
	public void FrogMoving(float power, float direction) {
		if(netStatus) {
			return;
		}
		// Any power code not listed below hops 3 units.
		float d = 3f;
		// Charge tiers give (power-2000)*0.6, so 2003 hops 1.8 units. The multipliers below stack:
		// 3 with speed-up and little gives 3*1.5*0.6 = 2.7.
		if(power == 200f) d = 1.5f;
		else if(power > 2000f) d = (power - 2000f) * 0.6f;
		else if(power == 1000f) d = 7f;
		else if(power == 10f) d = 5f;
		else if(power == 3f) d = 1.5f;
		else if(power == 1f) d = 4f;
		// Super does not lengthen the super push or the super leap.
		if(superStatus && power != 3f && power != 1000f) d *= 1.3f;
		// The speed-up hop already carries its own 5-unit distance, so speed-up is not applied to
		// it again.
		if(speedUpStatus && power != 10f) d *= 1.5f;
		if(speedDownStatus) d *= 0.5f;
		if(littleStatus) d *= 0.6f;
		if(flatStatus) d *= 0.5f;
		if(speedUpStatus || power == 10f) iec.PlaySpeedMotionBlur(transform.position);
		transform.Rotate(0f, direction, 0f);
		// A 3-unit hop adds 7.5 units/s, which over 0.4 s covers exactly 3 units.
		hopSpeed += d / hopTime;
		if(!hopping) {
			StartCoroutine(Hop());
		}
	}

	IEnumerator Hop() {
		hopping = true;
		groundY = transform.position.y;
		// With the default 0.02 s fixed step this is 20 steps.
		int steps = Mathf.RoundToInt(hopTime / Time.fixedDeltaTime);
		// A net applied mid-hop cuts the hop short.
		for(int i = 0; i < steps && !netStatus; i++) {
			float t = i * Time.fixedDeltaTime;
			Vector3 f = transform.forward;
			f.y = 0f;
			// Vertical speed falls linearly and crosses zero at hopTime/2, so the arc peaks at
			// 0.3+hopSpeed*0.02. At 7.5 units/s the peak is 0.45.
			rigidbody.velocity = f.normalized * hopSpeed + Vector3.up * 4f * (0.3f + hopSpeed * 0.02f) * (hopTime - 2f * t) / (hopTime * hopTime);
			yield return new WaitForFixedUpdate();
		}
		rigidbody.velocity = Vector3.zero;
		// The frog is put back at its take-off height so vertical drift cannot build up over hops.
		transform.position = new Vector3(transform.position.x, groundY, transform.position.z);
		hopSpeed = 0f;
		hopping = false;
	}

	void FixedUpdate() {
		// Tilt steers only while canApplyTilt is set and CheckGameStatus(0) holds.
		if(canApplyTilt && GameInfo.CheckGameStatus(0)) {
			transform.Rotate(0f, Input.acceleration.x * -GameInfo.tiltValue * 5f * Time.deltaTime, 0f);
		}
		if(!hopping) {
			// Outside a hop the velocity is zeroed so the frog does not slide.
			rigidbody.velocity = Vector3.zero;
		}
		// The loops can pass several waypoints in one step. The frog rewinds only when it is
		// behind the current leg's start and the previous leg is unfinished, so it does not flip
		// between two legs.
		int n = waypoints.Length;
		while(currentWaypoint < n && Progress(currentWaypoint) >= 1f) currentWaypoint++;
		while(currentWaypoint > 0 && Progress(currentWaypoint) < 0f && Progress(currentWaypoint - 1) < 1f) currentWaypoint--;
		// dropWaypoint, one behind the current waypoint, is where ResetPosition puts the frog
		// back.
		dropWaypoint = Mathf.Max(currentWaypoint - 1, 0);
		// Once set, this stays true until GetWaypoints runs again.
		if(currentWaypoint == n) getAllwaypoint = true;
		// Completed legs plus the clamped fraction of the current one: halfway along leg 3 gives
		// 3.5.
		GameInfo.gamePlayers[frogId].distance = currentWaypoint + Mathf.Clamp01(Progress(currentWaypoint));
		Effects();
	}

	// How far the frog is along the leg that ends at waypoint k (0 at its start, 1 at k).
	float Progress(int k) {
		// The first leg starts at the frog's start position rather than a waypoint.
		Vector3 a = k == 0 ? startPos : waypoints[k - 1];
		// When k equals the waypoint count, the modulo makes the last leg run back to
		// waypoints[0].
		Vector3 ab = waypoints[k % waypoints.Length] - a;
		// This is the projection onto the leg: below 0 before its start, above 1 past its end.
		return Vector3.Dot(transform.position - a, ab) / ab.sqrMagnitude;
	}

	// One effect's timer: 1 the step it starts, 2 the step it ends.
	int Effect(ref bool status, ref float time) {
		if(!status) {
			time = 0f;
			return 0;
		}
		// Setting a timer to 8 elsewhere ends that effect on the next call, with its end actions;
		// cure-all, InitFrog and Call_setupRemoveNet rely on this.
		if(time >= 8f) {
			status = false;
			time = 0f;
			return 2;
		}
		// Setting a status true with its time at 0 runs the start actions exactly once.
		int r = time == 0f ? 1 : 0;
		time += Time.deltaTime;
		return r;
	}

	void Effects() {
		bool mine = GameInfo.CheckGamePlayer(frogId);
		if(cureAllStatus) {
			cureAllStatus = false;
			// The timers below run later in this same step, so these effects end at once.
			speedDownTime = littleTime = netTime = flatTime = inkTime = 8f;
			iec.ShowItemEffect("CureAll", 2f, 1);
		}
		if(blockCreateOne) {
			blockCreateOne = false;
			blockStatus = false;
			iec.ShowItemEffect("Block", 8f, 1);
		}
		int s = Effect(ref superStatus, ref superStatusTime);
		if(s == 1) {
			ic.MakeSuper(0);
			iec.ShowItemEffect("Super", 8f, 1);
		} else if(s == 2) {
			ic.MakeSuper(1);
		}
		// A super frog cannot itself be flattened by another super frog's bump.
		beAttackStatus = superStatus;
		if(Effect(ref speedUpStatus, ref speedUpTime) == 1) {
			iec.ShowItemEffect("SpeedUp", 8f, 1);
		}
		if(Effect(ref speedDownStatus, ref speedDownTime) == 1) {
			speedDownOne = false;
			eye.rollEye = true;
			iec.ShowItemEffect("SpeedDown", 8f, 1);
		}
		s = Effect(ref littleStatus, ref littleTime);
		if(s == 1) {
			littleOne = false;
			eye.rollEye = true;
			ic.MakeLittle(0, 0);
			iec.ShowItemEffect("Little", 8f, 1);
		} else if(s == 2) {
			ic.MakeLittle(1, 0);
		}
		s = Effect(ref netStatus, ref netTime);
		if(s == 1) {
			eye.rollEye = true;
		} else if(s == 2) {
			ic.FrogNetDestroyImmediate(frogId);
		}
		s = Effect(ref flatStatus, ref flatTime);
		if(s == 1) {
			eye.rollEye = true;
			iec.ShowItemEffect("Flat", 8f, 1);
		} else if(s == 2) {
			iec.DestroyFlatEffect();
		}
		s = Effect(ref inkStatus, ref inkTime);
		if(s == 1) {
			inkOne = false;
			eye.rollEye = true;
			// The ink overlay is shown only when CheckGamePlayer(frogId) holds.
			if(mine) iec.ShowItemEffect("Ink", 8f, 1);
		} else if(s == 2 && mine) {
			iec.DestroyInkEffect();
		}
	}

	public bool InTrouble(string kind) {
		if(kind == "outoftrack") {
			return outoftrack;
		}
		// The frog counts as upside down when its up axis tilts more than 60 degrees from
		// vertical.
		return transform.up.y < 0.5f;
	}

	// Back on the track, upright, at the last waypoint passed, facing the next one.
	public void ResetPosition(string kind) {
		// Stopping coroutines also ends any running Hop, which is why the hop state is reset by
		// hand.
		StopAllCoroutines();
		hopping = false;
		hopSpeed = 0f;
		rigidbody.velocity = Vector3.zero;
		// Before the first waypoint is reached, the frog goes back to its start position.
		Vector3 p = currentWaypoint == 0 ? startPos : waypoints[dropWaypoint];
		// The modulo keeps the facing valid after the final leg.
		Vector3 f = waypoints[currentWaypoint % waypoints.Length] - p;
		f.y = 0f;
		transform.position = p;
		transform.rotation = Quaternion.LookRotation(f);
		outoftrack = false;
		checkTrack = true;
		iec.ShowItemEffect("Return", 1f, 1);
	}

	// Ends every effect and hop: the frog as at the start.
	public void InitFrog() {
		StopAllCoroutines();
		hopping = false;
		hopSpeed = 0f;
		rigidbody.velocity = Vector3.zero;
		// The timers are set to 8 so the next FixedUpdate ends every active effect and runs its
		// end actions.
		superStatusTime = speedUpTime = speedDownTime = littleTime = netTime = flatTime = inkTime = 8f;
		cureAllStatus = blockCreateOne = blockStatus = outoftrack = false;
		checkTrack = true;
	}

	public void PlayReturnSound(int gubun) {
		// The sound plays at half volume for kind 2 or for a frog that fails CheckGamePlayer.
		audio.volume = gubun == 2 || !GameInfo.CheckGamePlayer(frogId) ? GameInfo.fxVolume * 0.5f : GameInfo.fxVolume;
		audio.clip = sounds.item[7];
		audio.Play();
	}

	// The frog's sounds off while the game is paused, on again after.
	public void AudioLoop(string onOff) {
		audio.mute = onOff == "Off";
	}

	// A peer's effect change: itemtype 3 speed down, 1 little, 2 net; itemstatus 1 starts, 0 ends.
	public void ProcessNetworkSpeedDownLittleNet(int itemtype, int itemstatus, int usedCureAll) {
		if(usedCureAll == 1) {
			cureAllStatus = true;
			return;
		}
		// Time 0 starts the effect on the next step; 8 ends it on the next step.
		float t = itemstatus == 1 ? 0f : 8f;
		if(itemtype == 3) {
			speedDownStatus = true;
			speedDownTime = t;
		} else if(itemtype == 1) {
			littleStatus = true;
			littleTime = t;
		} else if(itemtype == 2) {
			netStatus = true;
			netTime = t;
		}
	}

	public void Call_setupRemoveNet() {
		// The net ends on the next step.
		netTime = 8f;
	}

	void OnCollisionEnter(Collision collision) {
		string tag = collision.gameObject.tag;
		if(tag == "Track") {
			outoftrack = false;
			checkTrack = true;
		} else if(tag == "OutOfTrack") {
			outoftrack = true;
			checkTrack = false;
		} else if(superStatus && (tag == "Frog" || tag == "Player")) {
			FrogController other = collision.gameObject.GetComponent(typeof(FrogController)) as FrogController;
			// A super frog flattens any frog it bumps, unless that frog is itself super.
			if(!other.beAttackStatus) other.flatStatus = true;
		}
	}

	// An item box: the frog holds up to three items; a remote player's frog is left to its owner.
	void OnTriggerEnter(Collider other) {
		// A box is eaten only in play, while the frog holds fewer than three items, and only by
		// frogs not ruled "multiplayer".
		if(other.gameObject.tag == "Item" && GameInfo.CheckGameStatus(0) && GameInfo.gamePlayers[frogId].items.Count < 3
			&& GameInfo.gamePlayers[frogId].rule != "multiplayer" && other.enabled) {
			// Disabling the collider stops a second frog eating the same box before Destroy takes
			// effect.
			other.enabled = false;
			ic.EatItem(GameInfo.CheckGamePlayer(frogId) ? 0 : 1, other.gameObject, frogId, other.transform.position);
			Destroy(other.gameObject);
		}
	}
}
