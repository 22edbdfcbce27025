/*
 * Draws the create-room track grid with IMGUI. There is one button per track, numbered from 1 up
 * to the smaller of the unlocked count and the track total, three to a row, each with a mark
 * beside it showing whether it is the picked track. A tap stores the button's 1-based number in
 * MultiPlayerController.selectTrack and plays a sound.
 */
using UnityEngine;
using System.Collections;

// The create-room page (MultiPlayerController.Pages[2]): the host ticks one of its unlocked tracks,
// which sets MultiPlayerController.selectTrack for the page's "selectTrack" button.
public class CreateRoom : MonoBehaviour {
	public GUISkin menuSkin;
	public Texture2D[] skins;
	
	private GameEngine _gameEngine;
	private MultiPlayerController _multiPlayerController;
	private EffectSounds _effectSounds;
	
	void Start () {
		GameObject go = GameObject.Find("_GameEngine");
		_gameEngine = go.GetComponent(typeof(GameEngine)) as GameEngine;
		_multiPlayerController = go.GetComponent(typeof(MultiPlayerController)) as MultiPlayerController;
		_effectSounds = go.GetComponent(typeof(EffectSounds)) as EffectSounds;
	}
	
	void OnGUI () {
		// While a pop-up is open nothing is drawn, so taps cannot reach the grid behind it.
		if(GameInfo.popUpWin) {
			return;
		}
		GUI.skin = menuSkin;
		for(int i = 1; i <= GameInfo.myGameData.unLockTrack && i <= GameInfo.totalTracks; i++){
			// Worked example for track 4: column (4-1)%3 = 0 and row (4-1)/3 = 1, giving x 20 and
			// y 110.
			Rect r = new Rect(20 + (i - 1) % 3 * 150, 70 + (i - 1) / 3 * 40, 110, 30);
			if(GUI.Button(r, i + ". " + _gameEngine.Tracks[i-1].name)){
				_multiPlayerController.selectTrack = i;
				_effectSounds.AudioPlayer("effect", 21);
			}
			// skins[1] marks the selected track and skins[0] marks all the others.
			GUI.Label(new Rect(r.x + 115, r.y + 7, 16, 16), skins[_multiPlayerController.selectTrack == i ? 1 : 0]);
		}
	}
}
