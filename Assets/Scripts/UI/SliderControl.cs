/*
 * Drives a horizontal slider with eleven steps (0–10) for background volume, effect volume or
 * tilt, chosen by the action string. Start converts the stored setting into a step and places the
 * widget. A touch that begins on the widget anchors a drag, Update follows the pointer and snaps
 * the widget to the nearest step, and releasing the touch converts the step back into a setting
 * and passes it to MenuController.SaveSliderValue. The position and the value are kept in sync on
 * every frame through currentValue, the single source of truth.
 */
using UnityEngine;

public class SliderControl : MonoBehaviour {
	
	public GUITexture sliderBar;
	public GUITexture sliderWidget;
	
	private float minValue = 0f;
	private float maxValue = 10f;
	/// <summary>
	/// Step index. Update rounds it each frame, so it holds a whole number between minValue and
	/// maxValue.
	/// </summary>
	private float currentValue = 0;
	
	private bool connectedToMouse = false;
	/// <summary>
	/// Widget centre and pointer x recorded when the drag starts. The drag offset is measured
	/// against them.
	/// </summary>
	private float originalX;
	private float originalMouseX;
	private float currentX;
	
	/// <summary>
	/// pixelInset stores the left edge, so half the width converts between the edge and the centre.
	/// </summary>
	private float halfWidgetWidth;
	
	public Texture2D aniFrog;
	public Texture2D defaultFrog;
	
	public string action;
	
	private MenuController mc;
	private EffectSounds _effectSounds;
	
	void Awake() {
	}
	
	void Start(){
		if(action == "BG"){
			// Volumes map to steps as value × 10, so 0.3 gives step 3. A stored value that matches
			// no case leaves the step at 0.
			if(GameInfo.myGameData.bgmVolume == 0){
				currentValue = 0;
			}else if(GameInfo.myGameData.bgmVolume == 0.1f){
				currentValue = 1;
			}else if(GameInfo.myGameData.bgmVolume == 0.2f){
				currentValue = 2;
			}else if(GameInfo.myGameData.bgmVolume == 0.3f){
				currentValue = 3;
			}else if(GameInfo.myGameData.bgmVolume == 0.4f){
				currentValue = 4;
			}else if(GameInfo.myGameData.bgmVolume == 0.5f){
				currentValue = 5;
			}else if(GameInfo.myGameData.bgmVolume == 0.6f){
				currentValue = 6;
			}else if(GameInfo.myGameData.bgmVolume == 0.7f){
				currentValue = 7;
			}else if(GameInfo.myGameData.bgmVolume == 0.8f){
				currentValue = 8;
			}else if(GameInfo.myGameData.bgmVolume == 0.9f){
				currentValue = 9;
			}else if(GameInfo.myGameData.bgmVolume == 1){
				currentValue = 10;
			}
		}else if(action == "FX"){
			if(GameInfo.myGameData.fxVolume == 0){
				currentValue = 0;
			}else if(GameInfo.myGameData.fxVolume == 0.1f){
				currentValue = 1;
			}else if(GameInfo.myGameData.fxVolume == 0.2f){
				currentValue = 2;
			}else if(GameInfo.myGameData.fxVolume == 0.3f){
				currentValue = 3;
			}else if(GameInfo.myGameData.fxVolume == 0.4f){
				currentValue = 4;
			}else if(GameInfo.myGameData.fxVolume == 0.5f){
				currentValue = 5;
			}else if(GameInfo.myGameData.fxVolume == 0.6f){
				currentValue = 6;
			}else if(GameInfo.myGameData.fxVolume == 0.7f){
				currentValue = 7;
			}else if(GameInfo.myGameData.fxVolume == 0.8f){
				currentValue = 8;
			}else if(GameInfo.myGameData.fxVolume == 0.9f){
				currentValue = 9;
			}else if(GameInfo.myGameData.fxVolume == 1){
				currentValue = 10;
			}
		}else if(action == "Tilt"){
			// Tilt maps as step = −15 − tiltValue, so −15 gives 0 and −25 gives 10.
			if(GameInfo.myGameData.tiltValue == -15){
				currentValue = 0;
			}else if(GameInfo.myGameData.tiltValue == -16){
				currentValue = 1;
			}else if(GameInfo.myGameData.tiltValue == -17){
				currentValue = 2;
			}else if(GameInfo.myGameData.tiltValue == -18){
				currentValue = 3;
			}else if(GameInfo.myGameData.tiltValue == -19){
				currentValue = 4;
			}else if(GameInfo.myGameData.tiltValue == -20){
				currentValue = 5;
			}else if(GameInfo.myGameData.tiltValue == -21){
				currentValue = 6;
			}else if(GameInfo.myGameData.tiltValue == -22){
				currentValue = 7;
			}else if(GameInfo.myGameData.tiltValue == -23){
				currentValue = 8;
			}else if(GameInfo.myGameData.tiltValue == -24){
				currentValue = 9;
			}else if(GameInfo.myGameData.tiltValue == -25){
				currentValue = 10;
			}
		}
		
		// Measured before the widget is moved, so the original width is kept.
		halfWidgetWidth = (sliderWidget.pixelInset.xMax - sliderWidget.pixelInset.xMin) / 2;
		currentX = sliderWidget.pixelInset.xMin + halfWidgetWidth;
		
		mc = GameObject.Find("_GameEngine").GetComponent(typeof(MenuController)) as MenuController;
		_effectSounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
		
		// Maps the step linearly onto the bar. With a bar from 100 to 300 and step 4: 0.4 × 200 +
		// 100 = 180.
		currentX = ((currentValue - minValue) / (maxValue - minValue)) * (sliderBar.pixelInset.xMax - sliderBar.pixelInset.xMin) + sliderBar.pixelInset.xMin;
			
		//Update the pixelInset to the new X position
		sliderWidget.pixelInset = new Rect(currentX - halfWidgetWidth, sliderWidget.pixelInset.yMin, 
										(currentX + halfWidgetWidth) - (currentX - halfWidgetWidth), 
											sliderWidget.pixelInset.yMax - sliderWidget.pixelInset.yMin);
	}
	
	void OnTouchDown() {
		
		// While a popup window is open, touches neither start a drag nor play a sound.
		if(!GameInfo.popUpWin){
			connectedToMouse = true;
			originalMouseX = Input.mousePosition.x;
			// The centre, not the left edge, so Update can work in the same coordinates as
			// currentX.
			originalX = sliderWidget.pixelInset.xMin + halfWidgetWidth;
			guiTexture.texture = aniFrog;
			_effectSounds.AudioPlayer("effect",11);
		}

	}
		
	void OnTouchUp() {
		
		if(!GameInfo.popUpWin){
			connectedToMouse = false;	
			guiTexture.texture = defaultFrog;	
			float _setValue = 0.0f;
			
			// Reverses the mapping from Start: BG and FX give step ÷ 10, and Tilt gives −15 −
			// step. With an unrecognised action, 0 is saved.
			if(action == "BG"){
				if(currentValue == 0){
					_setValue = 0;
				}else if(currentValue == 1){
					_setValue = 0.1f;
				}else if(currentValue == 2){
					_setValue = 0.2f;
				}else if(currentValue == 3){
					_setValue = 0.3f;
				}else if(currentValue == 4){
					_setValue = 0.4f;
				}else if(currentValue == 5){
					_setValue = 0.5f;
				}else if(currentValue == 6){
					_setValue = 0.6f;
				}else if(currentValue == 7){
					_setValue = 0.7f;
				}else if(currentValue == 8){
					_setValue = 0.8f;
				}else if(currentValue == 9){
					_setValue = 0.9f;
				}else if(currentValue == 10){
					_setValue = 1;
				}
				
				// Only the BG slider changes a live audio source. FX updates GameInfo.fxVolume,
				// and Tilt is only saved.
				GameObject.Find("MenuBgAudioSource").audio.volume = _setValue;
				
			}else if(action == "FX"){
				if(currentValue == 0){
					_setValue = 0;
				}else if(currentValue == 1){
					_setValue = 0.1f;
				}else if(currentValue == 2){
					_setValue = 0.2f;
				}else if(currentValue == 3){
					_setValue = 0.3f;
				}else if(currentValue == 4){
					_setValue = 0.4f;
				}else if(currentValue == 5){
					_setValue = 0.5f;
				}else if(currentValue == 6){
					_setValue = 0.6f;
				}else if(currentValue == 7){
					_setValue = 0.7f;
				}else if(currentValue == 8){
					_setValue = 0.8f;
				}else if(currentValue == 9){
					_setValue = 0.9f;
				}else if(currentValue == 10){
					_setValue = 1;
				}
				GameInfo.fxVolume = _setValue;
			}else if(action == "Tilt"){
				if(currentValue == 0){
					_setValue = -15f;
				}else if(currentValue == 1){
					_setValue = -16f;
				}else if(currentValue == 2){
					_setValue = -17f;
				}else if(currentValue == 3){
					_setValue = -18f;
				}else if(currentValue == 4){
					_setValue = -19f;
				}else if(currentValue == 5){
					_setValue = -20f;
				}else if(currentValue == 6){
					_setValue = -21f;
				}else if(currentValue == 7){
					_setValue = -22f;
				}else if(currentValue == 8){
					_setValue = -23f;
				}else if(currentValue == 9){
					_setValue = -24f;
				}else if(currentValue == 10){
					_setValue = -25f;
				}
			}
			
			// This runs on every release that passes the popup check, even when the value did not
			// change.
			mc.SaveSliderValue(action,_setValue);
			_effectSounds.AudioPlayer("effect",11);
		}

	}

	void Update () {
		
		// Only the first touch is examined, and nothing is handled while GameInfo.showPopup is
		// set.
		if (Input.touchCount > 0 && !GameInfo.showPopup) {
			
			Touch touch = Input.GetTouch(0);
			
			if(touch.phase == TouchPhase.Began) {
				
				if (sliderWidget.GetScreenRect().Contains(touch.position) ) {
					OnTouchDown();
				}
			}
			
			if(touch.phase == TouchPhase.Ended) {
				
				// A release ends the drag even if the finger has slid off the widget.
				if (connectedToMouse || sliderWidget.GetScreenRect().Contains(touch.position) ) {
					OnTouchUp();
				}
			}
			
			if(touch.phase == TouchPhase.Canceled) {
				
				// OnTouchUp does nothing while popUpWin is set, so the next two lines repeat its
				// reset to make sure a cancelled drag always lets go.
				OnTouchUp();
				connectedToMouse = false;	
				guiTexture.texture = defaultFrog;	
				
			}
	
		}
	
		// For example, with originalX 180, originalMouseX 500 and the pointer at 527: currentX =
		// 207, and the value is (107 / 200) × 10 = 5.35 on a 100–300 bar.
		if (connectedToMouse) {
			//Offset the original widget position by the difference in mouse positions
			currentX = originalX - (originalMouseX - Input.mousePosition.x);
			
			//Calculate the percentage, how much the currentX position is on the full width of the slider bar
			//Multiply by percentage to get the current slider bar value
			currentValue = ((currentX - sliderBar.pixelInset.xMin) / (sliderBar.pixelInset.xMax - sliderBar.pixelInset.xMin)) * (maxValue - minValue) + minValue;
				
		} 
		
		//Clamp current value so it doesn't slide on the GUITexture incorrectly
		if (currentValue < minValue) {
			// The clamp, rounding and repositioning run every frame, even without a drag, so a
			// value set through ResetSliderValue is snapped and shown on the next frame.
			currentValue = minValue;
		}
		
		else if (currentValue > maxValue) {
			// Continuing the example: 5.35 rounds to 5, and the widget snaps back to centre 200.
			currentValue = maxValue;	
		}
		
		//Round the current value so it doesn't show decimals
		currentValue = Mathf.RoundToInt(currentValue);
		
		//Update your currentX position based off your clamped value between your min and max
		currentX = ((currentValue - minValue) / (maxValue - minValue)) * (sliderBar.pixelInset.xMax - sliderBar.pixelInset.xMin) + sliderBar.pixelInset.xMin;
			
		//Update the pixelInset to the new X position
		sliderWidget.pixelInset = new Rect(currentX - halfWidgetWidth, sliderWidget.pixelInset.yMin, 
										(currentX + halfWidgetWidth) - (currentX - halfWidgetWidth), 
											sliderWidget.pixelInset.yMax - sliderWidget.pixelInset.yMin);
			
		

	}
	
	/// <summary>
	/// Sets the step without any clamping or rounding. Update applies both on the next frame. The
	/// caller passes a step, not a volume or tilt value.
	/// </summary>
	public void ResetSliderValue(float f){
		currentValue = f;
	}
}
