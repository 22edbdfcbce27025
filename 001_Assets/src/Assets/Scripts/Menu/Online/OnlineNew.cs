using UnityEngine;
using System.Collections;

public class OnlineNew : MonoBehaviour {
	public IEnumerator Register() { yield return null; }
}
