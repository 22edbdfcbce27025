using UnityEngine;
using System.Collections;

public class OnlineLogin : MonoBehaviour {
	public IEnumerator Login() { yield return null; }
	public void ClickRememberMark() {}
}
