using UnityEngine;
using System.Collections;

public class FlythoughController : MonoBehaviour {
	public void StartFollow(GameObject points) {}
}
