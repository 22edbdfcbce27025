/*
 * Plays a menu decoration's animation when it is touched, swaps the shared "Bg" texture to suit
 * whichever menu is open, and plays a menu sound. Update notices when the animation has finished.
 * It then resets the flags, tells BgmPlayer to change state, and puts the matching background
 * back.
 */
using UnityEngine;

public class MainEffectAni : MonoBehaviour {
	
	/// <summary>
	/// Set when a touch starts the animation and cleared once Update sees it has stopped.
	/// </summary>
	private bool isAniPlay = false;
	/// <summary>
	/// Selects the sound for a touch: 0 and 1 each map to an effect clip, and other values play
	/// none.
	/// </summary>
	public int gubun;
	public Texture2D starAniTex;
	public Texture2D starAniTexOriginal;
	public Texture2D raceAniTex;
	public Texture2D raceAniTexOriginal;
	
	public Texture2D starTex;
	public Texture2D spotTex;
	public Texture2D mainBoyAniTex;
	private EffectSounds _effectSounds;
	private AudioSource getAudio;
	/// <summary>
	/// Lets the touch sound play only once per animation run; it is set back when the run ends.
	/// </summary>
	private bool checkAudioPlay = true;
	
	void Start () {
		animation.Stop();
		_effectSounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
		getAudio = GameObject.Find("MainCamera").GetComponent(typeof(AudioSource)) as AudioSource;
		gameObject.tag = "MainAniEffects";
	}

	/// <summary>
	/// Does its work only on the frame after the animation stops, because isAniPlay must still be
	/// true while animation.isPlaying is already false.
	/// </summary>
	void Update () {
		if(isAniPlay && !animation.isPlaying){
			isAniPlay = false;
			checkAudioPlay = true;
			animation.Stop();
			(GameObject.Find("_GameEngine").GetComponent(typeof(BgmPlayer)) as BgmPlayer).AudioMenuBGPlayer(3);
				if(GameObject.Find("Option(Clone)") != null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).texture = starAniTex;
				}else if(GameObject.Find("RaceMenu(Clone)") != null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).texture = raceAniTex;
				}else if(GameObject.Find("MainMenu(Clone)") !=null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).texture = spotTex;
				}
		}
	}
	
    /// <summary>
    /// Before it plays the animation, it hides Bg in the main menu or sets the "original" texture
    /// in the option and race menus. Update reverses this when the animation ends.
    /// </summary>
    void OnTouchBegin(Touch evt) {
			if(GameObject.Find("MainMenu(Clone)") !=null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).enabled = false;
				}else if(GameObject.Find("Option(Clone)") != null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).texture = starAniTexOriginal;
				}else if(GameObject.Find("RaceMenu(Clone)") != null){
					(GameObject.Find("Bg").GetComponent(typeof(GUITexture)) as GUITexture).texture = raceAniTexOriginal;
				}
			animation.Play();
			isAniPlay = true;
			// A touch during a run that is still playing restarts the animation, but the sound
			// does not play again.
			if(gubun == 0 && checkAudioPlay){
				checkAudioPlay = false;
				MenuAudiotPlayer(15);
			}else if(gubun == 1 && checkAudioPlay){
				checkAudioPlay = false;
				MenuAudiotPlayer(16);
			}
	}
	
	/// <summary>
	/// Tells BgmPlayer to change state, then plays effect clip idx on the main camera's AudioSource
	/// at the saved effects volume.
	/// </summary>
	private void MenuAudiotPlayer(int idx) {
		(GameObject.Find("_GameEngine").GetComponent(typeof(BgmPlayer)) as BgmPlayer).AudioMenuBGPlayer(2);
		getAudio.audio.volume = GameInfo.fxVolume;
		getAudio.audio.clip = _effectSounds.effect[idx];
		getAudio.audio.Play();
	}
}
