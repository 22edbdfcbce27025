/*
 * Drives two audio sources found by object name: one for race music and one for menu music.
 * AudioPlayer switches race music by a mode string, and modes it does not know are ignored. The
 * race clip is picked from audios by GameInfo.currentBgm.
 */
using UnityEngine;
using System.Collections;

public class BgmPlayer : MonoBehaviour {
	private AudioSource _audio;
	private AudioSource _audioMenu;
	public AudioClip[] audios;
	public AudioClip menuBG;
	
	// Use this for initialization
	void Start () {
		_audio = GameObject.Find("BgmAudioSource").audio;
		_audioMenu = GameObject.Find("MenuBgAudioSource").audio;
	}
	
	public void AudioPlayer(string mode){
		switch(mode){
		case "play":
			StartCoroutine(PlayAudio());
			break;
		case "continue":
			if(_audio.clip != null) {
				_audio.Play();
			}
			break;
		case "pause":
			if(_audio.clip !=null) {
				_audio.Pause();
			}
			break;
		case "stop":
			if(_audio.clip !=null) {
				StartCoroutine(AudioFadeOut());
			}
			break;
		case "kill":
			_audio.loop = false;
			_audio.clip = null;
			_audio.Stop();
			break;
		}
	}
	
	/// <summary>
	/// Waits one second, then plays only if the game has left the menu state. The volume is
	/// restored first because a previous fade-out leaves it near zero.
	/// </summary>
	IEnumerator PlayAudio(){
		yield return new WaitForSeconds(1);
		if(GameInfo.gameState != GameInfo.GameStates.menu){	
			ReSetVolume();
			_audio.loop = true;
			_audio.clip = audios[GameInfo.currentBgm];
			_audio.Play();		
		}
	}
	
	IEnumerator AudioFadeOut(){
		// Drops the volume by 0.03 every 0.1 s, so a volume of 0.3 reaches zero after about ten
		// steps, or about one second.
		while(_audio.volume > 0.00f){
			_audio.volume -= 0.03f;
			yield return new WaitForSeconds(0.1f);
		}
		_audio.loop = false;
		_audio.clip = null;
		_audio.Stop();
	}
	
	public void ReSetVolume(){
		_audio.volume = GameInfo.bgmVolume;
  	}
	
	/****
	 * 0 = PlayAudio
	 * 1 = Stop Audio
	 * 2 = lower
	 * 3 = normal volume
	 */
	
	public void AudioMenuBGPlayer(int idx){
		// Case 0 does not restart a clip that is already playing. Case 2 ducks to a quarter of
		// bgmVolume, so 0.8 becomes 0.2. Any other index does nothing.
		switch(idx) {
		case 0:
			if(!_audioMenu.isPlaying){
				_audioMenu.clip = menuBG;
				_audioMenu.loop = true;
				_audioMenu.volume = GameInfo.bgmVolume;
				_audioMenu.Play();		
			}	
			break;
		case 1:		
			_audioMenu.clip = null;
			_audioMenu.loop = false;
			_audioMenu.Stop();
			break;
		case 2:
			_audioMenu.volume = GameInfo.bgmVolume * 0.25f;
			break;
		case 3:
			_audioMenu.volume = GameInfo.bgmVolume;
			break;
		}
	}
}
