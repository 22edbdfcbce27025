/*
 * Animates this object's material as a 4×4 sprite sheet when touched, with gubun choosing the
 * reaction. A touch plays a sound effect and sets a flag. Update then either loops all sixteen
 * cells for three seconds, or starts a coroutine that steps through the cells once and is guarded
 * by a CanClick flag until it ends. Every reaction finishes on the top-left cell and calls
 * AudioMenuBGPlayer(3). PlayTexAni sets the texture offset and scale for every cell shown.
 */
using UnityEngine;
using System.Collections;

public class MainTexAni : MonoBehaviour {
	private MainMenu mm;

	private Vector2 offset;
	private float zeroTime;
	private bool zeroClick;

	private float twoTime;
	private bool twoClick;
	private bool twoCanClick=true;

	private float fourTime;
	private bool fourClick;

	private float fiveTime;
	private bool fiveClick;

	private float sixTime;
	private bool sixClick;
	private bool sixCanClick = true;
	
	private float sevenTime;
	private bool sevenClick;
	private bool sevenCanClick = true;

	public int gubun;

	// 게임엔진
	private EffectSounds _effectSounds = null;
	private BgmPlayer _bgmPlayer = null;
	private AudioSource getAudio = null;

	private void Awake()
	{
	}
	
	void Start() {
		_effectSounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
		_bgmPlayer = GameObject.Find("_GameEngine").GetComponent(typeof(BgmPlayer)) as BgmPlayer;
		// Both objects must exist when Start runs, because GameObject.Find returns null otherwise
		// and the GetComponent call then throws.
		getAudio = GameObject.Find("MainCamera").GetComponent(typeof(AudioSource)) as AudioSource;

		this.gameObject.tag = "MainAniEffects";

		zeroTime = 0;
		zeroClick = false;
		twoTime = 0;
		twoClick = false;
		fourTime = 0;
		fourClick = false;
		fiveTime = 0;
		fiveClick = false;
		sixTime = 0;
		sixClick = false;
		sevenTime = 0;
		sevenClick = false;

		PlayTexAni (4, 4, 0, 0, 1, 1); // play a single frame (no animation)
	}

	void Update () {
		if (zeroClick){
			zeroTime+=Time.deltaTime;
			// A new touch resets the timer to zero, so repeated touches keep the loop running
			// until three seconds after the last one.
			if(zeroTime <= 3)
			{
				PlayTexAni (4, 4, 0, 0, 16, 16); // play a 16 cells in row 0, column 0, at 16 fps
			}else{
				zeroClick = false;
				zeroTime = 0;
				PlayTexAni (4, 4, 0, 0, 1, 1);
				_bgmPlayer.AudioMenuBGPlayer(3);
			}
		}
		
		if (twoClick && twoCanClick){
			twoTime+=Time.deltaTime;
			// A touch during the sequence leaves twoClick set, so the sequence restarts as soon as
			// MakeFlower sets twoCanClick back; six and seven behave the same way.
			StartCoroutine (MakeFlower());
			
			twoClick = false;
			twoCanClick = false;
			twoTime = 0;
		}

		if (fourClick){
			fourTime+=Time.deltaTime;
			if(fourTime <= 3)
			{
				PlayTexAni (4, 4, 0, 0, 16, 16);
			}else{
				fourClick = false;
				fourTime = 0;
				PlayTexAni (4, 4, 0, 0, 1, 1);
				_bgmPlayer.AudioMenuBGPlayer(3);
			}
		}
		
		if (fiveClick){
			fiveTime+=Time.deltaTime;
			if(fiveTime <= 3)
			{
				PlayTexAni (4, 4, 0, 0, 16, 16);
			}else{
				fiveClick = false;
				fiveTime = 0;
				PlayTexAni (4, 4, 0, 0, 1, 1);
				_bgmPlayer.AudioMenuBGPlayer(3);
			}
		}

		if (sixClick && sixCanClick){
			sixTime+=Time.deltaTime;

			sixClick = false;
			sixCanClick = false;
			sixTime = 0;

			StartCoroutine (PlayAniBoy());
		}

		if (sevenClick && sevenCanClick){
			sevenTime+=Time.deltaTime;
			sevenCanClick = false;
			sevenClick = false;
			sevenTime = 0;
			StartCoroutine (PlayAniGirl());
		}
	}

	void OnTouchBegin(Touch evt){
		// Cases 1 and 3, and any value outside 0 to 7, do nothing.
		switch(gubun){
		case 0:
			zeroClick = true;
			zeroTime = 0;
			MenuAudiotPlayer(20);
			break;
		case 1:
			break;
		case 2:
			twoClick = true;
			twoTime = 0;
			MenuAudiotPlayer(17);
			break;
		case 3:
			break;
		case 4:
			fourClick = true;
			fourTime = 0;
			MenuAudiotPlayer(18);
			break;
		case 5:
			fiveClick=true;
			fiveTime=0;
			MenuAudiotPlayer(19);
			break;
		case 6:
			sixClick = true;
			sixTime = 0;
			MenuAudiotPlayer(13);
			break;	
		case 7:
			sevenClick = true;
			sevenTime = 0;
			MenuAudiotPlayer(14);
			break;						
		}
		
	}
	
	/// <summary>
	/// Walks all 16 cells forward row by row, then backward, holding each cell for two frames. That
	/// is 64 frames in all, ending on the top-left cell.
	/// </summary>
	IEnumerator MakeFlower() {
		for (int j = 0; j < 4; j++) {
			for (int i = 0; i < 4; i++) {
				PlayTexAni (4, 4, j, i, 1, 1);
				yield return true;
				yield return true;
			}
		}
		for (int j = 3; j >= 0; j--) {
			for (int i = 3; i >= 0; i--) {
				PlayTexAni (4, 4, j, i, 1, 1);
				yield return true;
				yield return true;
			}
		}
		_bgmPlayer.AudioMenuBGPlayer(3);
		twoCanClick = true;
	}
	
	/// <summary>
	/// Row 0 plays only on the first pass, while rows 1 to 3 play on every pass: 16 + 3 × 12 = 52
	/// cells at 0.05 s each, about 2.6 s.
	/// </summary>
	IEnumerator PlayAniBoy() {
		for (int j = 0; j < 4; j++) {
			int tempK = 0;
			if(j == 0)
			{
				tempK = 0;
			}else{
				tempK = 1;
			}
			for (int i = tempK; i < 4; i++) {
				for (int k = 0; k < 4; k++) {
					PlayTexAni (4, 4, i, k, 1, 1);
					yield return new WaitForSeconds(0.05F);
				}
			}
		}
		_bgmPlayer.AudioMenuBGPlayer(3);
		PlayTexAni (4, 4, 0, 0, 1, 1);
		sixCanClick = true;
	}

	IEnumerator PlayAniGirl() {
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				PlayTexAni (4, 4, i, j, 1, 1);
				yield return new WaitForSeconds(0.05F);
			}
		}
		_bgmPlayer.AudioMenuBGPlayer(3);
		PlayTexAni (4, 4, 0, 0, 1, 1);
		sevenCanClick = true;
	}

	/// <summary>
	/// Calls AudioMenuBGPlayer(2), then plays effect clip idx on the MainCamera source at the saved
	/// effect volume.
	/// </summary>
	void MenuAudiotPlayer(int idx){
		_bgmPlayer.AudioMenuBGPlayer(2);
		getAudio.audio.volume = GameInfo.fxVolume;
		getAudio.audio.clip = _effectSounds.effect[idx];
		getAudio.audio.Play();

	}

	/// <summary>
	/// The cell comes from global time, and rowNumber and colNumber shift it down and right.
	/// Example (4, 4, 0, 0, 16, 16) at Time.time 1.3: index 20.8 % 16 = 4.8, uIndex 0, vIndex 1,
	/// offset (0, 0.75 − 0.25) = (0, 0.5). With totalCells 1 the index stays below 1, so the shift
	/// alone picks the cell.
	/// </summary>
	public void PlayTexAni (int colCount, int rowCount, int rowNumber, int colNumber, int totalCells,int fps) {
		// Calculate index
		float index = Time.time * fps;
		// Repeat when exhausting all cells
		index = index % totalCells;
		// Size of every cell
		var size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		// split into horizontal and vertical index
		var uIndex = (int)(index % colCount);
		var vIndex = (int)(index / colCount);

		// Build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		offset = new Vector2 ((uIndex + colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y);

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
