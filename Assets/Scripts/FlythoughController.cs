/*
 * StartFollow collects the points object's direct children in order, puts the follower on the
 * first and aims it at the second. Update then moves toward the current point at speed units per
 * second, stepping the index modulo the count on arrival so the path loops.
 */
using UnityEngine;
using System.Collections;

// The track-preview follower: flies round and round through the children of a points object, turning toward the next one.
public class FlythoughController : MonoBehaviour {
	public float speed = 10f;

	private GameObject _points;
	private ArrayList _path = new ArrayList();
	private int _next;

	public void StartFollow(GameObject points) {
		_points = points;
		_path.Clear();
		foreach (Transform t in points.transform) {
			_path.Add(t);
		}
		transform.position = (_path[0] as Transform).position;
		// With a single child this gives 0, so the follower targets the point it already stands
		// on.
		_next = 1 % _path.Count;
		transform.LookAt(_path[_next] as Transform);
	}

	void Update() {
		// Nothing moves until StartFollow has supplied points.
		if (!_points) {
			return;
		}
		Vector3 target = (_path[_next] as Transform).position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		// Exact equality holds because MoveTowards lands on the target once the step covers the
		// remaining gap.
		if (transform.position == target) {
			_next = (_next + 1) % _path.Count;
		} else {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target - transform.position), Time.deltaTime * 3f);
		}
	}
}
