/*
 * At Awake, passes adOn to a static Android Java plugin method that toggles an ad view.
 */
using UnityEngine;

public class AdControl : MonoBehaviour {
	AndroidJavaClass TapJoy;
	public bool adOn = true;
	
	/****************************************************************/
	void Awake(){
		TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
		TapJoy.CallStatic("SetAdViewEnable", adOn);
	}
}
