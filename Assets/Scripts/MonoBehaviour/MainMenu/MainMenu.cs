/*
 * Runs the main menu. Each visit picks one of two random sets of animated decorations. On start it
 * turns off the Android ad view, clears asset bundles and hides the shared background. It then
 * shows a "new" mark when new tracks or tours exist. Each frame it opens the exit popup on Escape,
 * or the "more" popup on a touch in the bottom-right corner, unless a popup is already showing.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject _exit;
	public GameObject _more;
	
	public Texture2D[] bgs;
	public GUITexture bg;
	public GameObject[] aniObj;
	
	public GameObject newMark;
	
	private int id;
    private AndroidJavaClass TapJoy;
	private float _width;
	private float _height;
	
	void Awake(){
		// The upper bound of the integer Random.Range is exclusive, so id is 0 or 1. aniObj needs
		// at least five entries.
		id = Random.Range(0, 2);
		if(id == 0){
			Instantiate(aniObj[0]);
			Instantiate(aniObj[4]);
		}else if(id == 1){
			Instantiate(aniObj[1]);
			Instantiate(aniObj[2]);
			Instantiate(aniObj[3]);
		}
		
	}
	
	
	/// <summary>
	/// Bg starts hidden here, and MainEffectAni shows it again after its animation.
	/// </summary>
	void Start() {
        TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
        TapJoy.CallStatic("SetAdViewEnable", false);
			
		GameObject ge = GameObject.Find("_GameEngine");
		GameEngine _gameEngine = ge.GetComponent(typeof(GameEngine)) as GameEngine;
		_gameEngine.Optimizer_ClearAssetBundle("all");
		
		(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).enabled = false;
		CheckingNewMark();
		_width = Screen.width;
		_height = Screen.height;
	}
	
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (GameInfo.showPopup == false) {
				Instantiate(_exit);
			}
		}

        // more
        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began) {
                Vector3 Point = Camera.main.ScreenToViewportPoint(touch.position);
                if (Point.x > 0.85 && Point.x < 1.0 && Point.y > 0 && Point.y < 0.15) {
                    ShowMore();
                }
            }
        }

	}
	
	/// <summary>
	/// The mark shows when either counter is above zero.
	/// </summary>
	void CheckingNewMark () {
		if (GameInfo.myGameData.newTrack > 0 || GameInfo.myGameData.newTour > 0) {
			newMark.active = true;
		} else {
			newMark.active = false;
		}
	}
	
	void ShowMore() {
		if (GameInfo.showPopup == false) {
			Debug.Log("More");
			Instantiate(_more);
		}
	}
}
