/*
 * Toggles game audio between muted and full volume, shares the state through GameInfo.muteInRace,
 * and swaps the button texture to match.
 */
using UnityEngine;

public class AudioOnOffControl : MonoBehaviour {

	public Texture2D audioOn;
	public Texture2D audioOff;
	
	void Start () {

		if(GameInfo.muteInRace){
			// Only the muted case needs handling, because the texture assigned in the scene serves
			// as the unmuted look.
			guiTexture.texture = audioOff;
		}
	}
	
	public void AudioOnOff () {
		
		if(!GameInfo.muteInRace){
			guiTexture.texture = audioOff;
			AudioListener.volume = 0;
			GameInfo.muteInRace = true;
		}else{
			guiTexture.texture = audioOn;
			AudioListener.volume = 1;
			GameInfo.muteInRace = false;
		}
	}
}
