using UnityEngine;

// A popup of the main menu (Exit, More): the menu waits while it is up (GameInfo.showPopup).
// A touch on quitButton ends the game; one on closeButton closes the popup.
public class MainMenuPopup : MonoBehaviour {
	public GUITexture quitButton;
	public GUITexture closeButton;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the flag spans exactly the popup's lifetime,
	/// including destruction by a scene change.
	/// </summary>
	void Awake(){
		GameInfo.showPopup = true;
	}
	
	void OnDestroy(){
		GameInfo.showPopup = false;
	}
	
	void Update(){
		// Only the first touch counts, and only on the frame it begins.
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
			Vector2 point = Input.GetTouch(0).position;
			if(quitButton != null && quitButton.HitTest(point)){
				Application.Quit();
			}else if(closeButton != null && closeButton.HitTest(point)){
				Destroy(gameObject);
			}
		}
	}
}
