/*
 * Turns a GUI element into a tappable button by testing where the first touch begins against a
 * rectangle in viewport coordinates. The rectangle comes either from the GUITexture's pixel inset
 * widened by a margin, or from the touchArea array. A hit either forwards act to the menu or
 * multiplayer controller and plays a click sound, or destroys the object, or both, depending on
 * buttonMode. clickEffect mode also dims the texture briefly.
 */
using UnityEngine;
using System.Collections;

public class TouchEvent : MonoBehaviour {
	public string act;
	
	public enum eventModes{menu,skin,multiPlayer,tutorial}
	public eventModes eventMode;
	
	public enum guiModes{guiText,guiTexture}
	public guiModes guiMode;
	
	public enum buttonModes{button,destory,destoryAfterEvent,clickEffect}
	public buttonModes buttonMode;
	
	public enum audioData{none,menu,back,start,mainmenu,popup,click}
	public audioData audioClip;
	
	public bool PopUp;
	
	private MenuController _menuController;
	private MultiPlayerController _multiPlayerController;
	private EffectSounds _effectSounds;
	
	/// <summary>
	/// Viewport fractions in the order xMin, xMax, yMin, yMax. Used only in guiText mode, which
	/// needs four entries.
	/// </summary>
	public float[] touchArea;
	
	private float _width;
	private float _height;
	private float _x1;
	private float _x2;
	private float _y1;
	private float _y2;
	/// <summary>
	/// Widens the hit box on each side by this fraction of the screen.
	/// </summary>
	private float margin = 0.05f;
	
	void Start () {
		_width = Screen.width;
		_height = Screen.height;
		
		GetPosition();
		
		GameObject _GameEngine = GameObject.Find("_GameEngine");
		_effectSounds = _GameEngine.GetComponent(typeof(EffectSounds)) as EffectSounds;
		// Only one controller is looked up, chosen by eventMode at Start. Changing the mode
		// afterwards leaves the other reference null.
		if (eventMode == eventModes.multiPlayer){
			_multiPlayerController = _GameEngine.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		}else{
			_menuController = _GameEngine.GetComponent(typeof(MenuController)) as MenuController;
		}
	
	}
	
	void Update () {
		
		if(Input.touchCount>0){
			Touch touch = Input.GetTouch(0);
			
			if ( touch.phase == TouchPhase.Began ) {
				
                Vector3 _temp = Camera.main.ScreenToViewportPoint(touch.position);
                // The bounds are exclusive, so a touch exactly on an edge is not a hit.
                if(_temp.x > _x1 && _temp.x < _x2 && _temp.y > _y1 && _temp.y < _y2 ){
                	TouchedButton();
                }
				
			}
		}

	}
	
	void TouchedButton(){
		
		if(buttonMode == buttonModes.button){
			TouchHandler();
		}else if(buttonMode == buttonModes.destory){
			Destroy(gameObject);
		}else if(buttonMode == buttonModes.destoryAfterEvent){
			TouchHandler();
			// Destroy is deferred until the end of the frame, so the handler has already run by
			// the time the object goes away.
			Destroy(gameObject);
		}else if(buttonMode == buttonModes.clickEffect){
			TouchHandler();
			if(active && gameObject){
				StartCoroutine(ClickEffect());
			}
		}
	}
	
	void TouchHandler(){
		if(act != string.Empty){
			switch(eventMode){
			case eventModes.menu:
				// Buttons with PopUp set still work while a popup window is open. All other menu
				// buttons are blocked by it.
				if(PopUp){
					_menuController.MenuSwitcher(act);
					AudioPlayer();
				}else if(!GameInfo.popUpWin){
					_menuController.MenuSwitcher(act);
					AudioPlayer();
				}
				break;
			// Skin buttons ignore the popup state and play no sound.
			case eventModes.skin:
				_menuController.SkinSwitcher(act);
				break;
			case eventModes.tutorial:
				if(!GameInfo.popUpWin){
					_menuController.TutorialSwitcher(act);
				}
				break;
			case eventModes.multiPlayer:
				if(!GameInfo.popUpWin){
					_multiPlayerController.MenuSwitcher(act);
					AudioPlayer();
				}
				break;
			}
		}
	}
	void AudioPlayer(){
		if(audioClip != audioData.none){
			// Effect 4 is the fallback, and it covers the menu clip, which has no case of its own.
			int _effect = 4;
			switch(audioClip){
			case audioData.back:
				_effect = 5;
				break;
			case audioData.start:
				_effect = 6;
				break;
			case audioData.mainmenu:
				_effect = 7;
				break;
			case audioData.popup:
				_effect = 12;
				break;
			case audioData.click:
				_effect = 21;
				break;
			}
			
			_effectSounds.AudioPlayer("effect", _effect);
		}
	}
	IEnumerator ClickEffect () {
		if(gameObject){
			// Sets alpha to 0.2 for 0.3 seconds, then restores it to full opacity and keeps the
			// RGB values.
			guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0.2f);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		if(gameObject){
			guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,1f);
		}
	}
	
	public void GetPosition() {
		if(guiMode == guiModes.guiTexture){
			// Converts pixels into screen fractions, using the size captured in Start. For
			// example, on an 800-pixel-wide screen an inset from 80 to 240 gives 0.1 − 0.05 = 0.05
			// to 0.3 + 0.05 = 0.35.
			_x1 = guiTexture.pixelInset.xMin/_width - margin;
			_x2 = guiTexture.pixelInset.xMax/_width + margin;
			_y1 = guiTexture.pixelInset.yMin/_height - margin;
			_y2 = guiTexture.pixelInset.yMax/_height + margin;
		}else{
			_x1 = touchArea[0];
			_x2 = touchArea[1];
			_y1 = touchArea[2];
			_y2 = touchArea[3];
		}
	}
}
