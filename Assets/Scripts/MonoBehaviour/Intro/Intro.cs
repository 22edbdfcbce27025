/*
 * Runs the intro: it shows a splash image until the player releases the mouse, then removes the
 * intro object and starts the game through GameEngine.InitGame. Setting skipIntro jumps straight
 * to that last step.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	
	public Texture2D[] img;
	public Texture2D backImg;
	private float _dragX = 0f;
	private float _dragY = 0f;
	private int num = 0;
	
	public bool skipIntro = false;
	
	void Start () {
		if (skipIntro == true) {
			StartCoroutine(Timing1());
 		} else {
			StartCoroutine(NextEvent());
		}
	}
	
	/// <summary>
	/// The three-second wait keeps the first image from showing straight away.
	/// </summary>
	IEnumerator NextEvent() {
		yield return new WaitForSeconds(3f);
		StartCoroutine(Timing());		
	}
	
	/// <summary>
	/// num starts at 0 and no shown code changes it, so img[0] is the image shown. The loop checks
	/// once per frame for a left-button release.
	/// </summary>
	IEnumerator Timing () {
		guiTexture.texture = img[num];
        while (true) {
            if (Input.GetMouseButtonUp(0)) {
			    guiTexture.texture = backImg;
                StartCoroutine(Timing1());
                break;
            }
		    yield return true;
		}

	}

	
	/// <summary>
	/// Waits one frame before it removes the object named "Intro" and calls InitGame.
	/// </summary>
	IEnumerator Timing1() {
		yield return true;
		Destroy(GameObject.Find("Intro"));
        GameEngine _gameEngine = GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine)) as GameEngine;
        _gameEngine.InitGame();
	}
	
	/// <summary>
	/// Moves the texture alpha from start to end over about `length` seconds. The loop stops before
	/// i reaches 1, so the final alpha can fall just short of end.
	/// </summary>
	IEnumerator FadeOut(float start, float end, float length) {
		for (float i = 0; i < 1; i += Time.deltaTime * (1 / length)) {
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, Mathf.Lerp(start, end, i));
			yield return true;
		}
	}
}
