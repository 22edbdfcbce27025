using UnityEngine;
using System.Collections;

// Drives a computer frog: hops toward the next waypoint at its level's pace (GameInfo.FrogAiLevelData),
// uses the items it holds, and puts itself back on the track when it falls off or over.
public class FrogAI : MonoBehaviour {
	private FrogController fc;
	private ItemController ic;
	private float hopWait;
	private float itemWait;
	private float troubleTime;

	void Start() {
		fc = GetComponent(typeof(FrogController)) as FrogController;
		ic = GetComponent(typeof(ItemController)) as ItemController;
	}

	void FixedUpdate() {
		// Decides only while nearly still: a speed under 0.1 per second (squared 0.01). A hop in
		// flight always moves faster.
		if(rigidbody.velocity.sqrMagnitude > 0.01f) {
			return;
		}
		if(fc.outoftrack || fc.InTrouble("upsidedown")) {
			troubleTime += Time.deltaTime;
			// Two seconds stuck off the track or upside down before the frog is put back. Out of
			// track takes precedence in the reset.
			if(troubleTime >= 2f) {
				troubleTime = 0f;
				fc.ResetPosition(fc.outoftrack ? "outoftrack" : "upsidedown");
			}
			return;
		}
		troubleTime = 0f;
		GameInfo.FrogAiLevel_data level = GameInfo.FrogAiLevelData[GameInfo.FrogAiLevel];
		ArrayList items = GameInfo.gamePlayers[fc.frogId].items;
		if(items.Count > 0) {
			itemWait += Time.deltaTime;
			// Item wait grows with level.itemDelay: level 0 (0.9) waits 1 + 9 = 10 s, while levels
			// 9 and 10 wait 1 s.
			if(itemWait >= 1f + level.itemDelay * 10f) {
				itemWait = 0f;
				UseItem(int.Parse((string)items[0]));
			}
		}
		Vector3 to = fc.waypoints[fc.currentWaypoint % fc.waypoints.Length] - transform.position;
		Vector3 f = transform.forward;
		to.y = 0f;
		f.y = 0f;
		// Signed yaw on the ground plane. A positive cross y means the waypoint is to the right,
		// and Rotate about y turns that way.
		float angle = Vector3.Angle(f, to) * (Vector3.Cross(f, to).y < 0f ? -1f : 1f);
		bool sharp = Mathf.Abs(angle) > 45f;
		hopWait += Time.deltaTime;
		// Sharp turns wait longer and use the 2001 tier (0.6 hop length). Level 4 waits 0.45 s
		// straight and 0.75 s on a sharp turn.
		if(hopWait >= 0.15f + level.turnDelay + (sharp ? level.quickTurn : 0f)) {
			hopWait = 0f;
			fc.FrogMoving(sharp ? 2001f : 0.1f, angle);
		}
	}

	// Own items (super, speed up, cure all, block) on itself; attacks on the frog just ahead, or the second when leading.
	void UseItem(int code) {
		// Left at 5 for codes other than 1, 2, 3 and 6, or when no player holds the wanted
		// ranking.
		int target = 5;
		if(code == 1 || code == 2 || code == 3 || code == 6) {
			int rank = GameInfo.gamePlayers[fc.frogId].ranking;
			for(int i = 0; i < GameInfo.gamePlayers.Length; i++) {
				// The leader aims at ranking 2, every other frog at the ranking just ahead of its
				// own.
				if(GameInfo.gamePlayers[i].ranking == (rank > 1 ? rank - 1 : 2)) target = i;
			}
		}
		ic.ExecuteItem(code, target);
	}
}
