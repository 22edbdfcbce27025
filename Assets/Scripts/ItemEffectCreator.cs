/*
 * Spawns the visual effect for an item on the object carrying this script, chosen by item name
 * from magicEffects. Most effects stay attached: while showEffects is set, Update copies this
 * object's position and rotation onto the latest effect. TimingControl clears that flag shortly
 * before the effect's timed Destroy. The Flat effect lasts until DestroyFlatEffect, Ink toggles
 * the GUI texture of a scene object named Item_Ink, and Block is placed at blockPos with a random
 * rotation.
 */
using UnityEngine;
using System.Collections;


public class ItemEffectCreator : MonoBehaviour
{
	GameObject effects;
	GameObject effectsTwo;
	GameObject effectsSam;

	GameObject saveFlatEffect;
	GameObject saveInkEffect;

	/// <summary>
	/// Index 10 is the highest used, so at least eleven entries are needed.
	/// </summary>
	public GameObject[] magicEffects;
	
	bool showEffects = false;
	/// <summary>
	/// Generation counter read by TimingControl.
	/// </summary>
	int timingCount = 0;
	
	public GameObject blockPos;
	
	GameObject inkObj;
	
	private void Awake ()
	{
	}
	
	private void Start ()
	{
		inkObj = GameObject.Find ("Item_Ink");
	}
	
	private void Update ()
	{
		// effectsTwo != null uses Unity's destroyed-object check, so following stops once the
		// timed Destroy has run.
		if (showEffects && GameInfo.gameState == GameInfo.GameStates.play && effectsTwo != null)
		{
			effectsTwo.transform.position = gameObject.transform.position;
			effectsTwo.transform.rotation = gameObject.transform.rotation;
		}
	}

	/// <summary>
	/// In every race mode the call ends in Process_ShowItemEffect with the same arguments.
	/// </summary>
	public void ShowItemEffect (string itemName, float playTime, int gubun)
	{
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			if (itemName == "CureAll")
			{
				int id = getLocalFrogID() ;

				if (id != -1)
				{
					switch (GameInfo.MultiPlayerMode)
					{
						case GameInfo.MultiPlayerModes.wifi:
						case GameInfo.MultiPlayerModes.online:
							break;
						case GameInfo.MultiPlayerModes.blueTooth:
							break;
					}
				}
			}
		}
		
		Process_ShowItemEffect(itemName, playTime, gubun);
	}

	public void Process_ShowItemEffect (string itemName, float playTime, int gubun)
	{
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
		}

		switch (itemName)
		{
			case "CureAll":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [0]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;
				Destroy (effectsTwo, playTime);
				
				StartCoroutine ("TimingControl", playTime);
				
				break;
			
			case "Little":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [1]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;
				Destroy (effectsTwo, playTime);

				StartCoroutine ("TimingControl", playTime);
				
				break;
			
			case "Net":
				break;
			
			case "SpeedDown":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [3]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;
				Destroy (effectsTwo, playTime);

				StartCoroutine ("TimingControl", playTime);
				
				break;

			case "SpeedUp":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [4]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;
				Destroy (effectsTwo, playTime);

				StartCoroutine ("TimingControl", playTime);
				
				break;
			
			case "Super":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [5]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;
				Destroy (effectsTwo, playTime);

				StartCoroutine ("TimingControl", playTime);
				
				break;
			
			// No timed Destroy here; the instance is kept in saveFlatEffect for DestroyFlatEffect,
			// and showEffects stays true until that call or TimingControl clears it.
			case "Flat":
				showEffects = true;
				effectsTwo = Instantiate (magicEffects [6]) as GameObject;
				saveFlatEffect = effectsTwo;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;

				StartCoroutine ("TimingControl", playTime);

				break;
			
			case "Ink":
				// 2010.07.13 이펙트 부분 수정
				inkObj.guiTexture.enabled = true;
				( inkObj.GetComponent (typeof(EffectsItemInk)) as EffectsItemInk ).ShowInk ();

				break;
				
			// Block does not follow the object and leaves showEffects unchanged. rndNum from 0 to
			// 3 adds the same multiple of 90 degrees to all three axes; for example, rndNum 2 adds
			// 180 to x, y and z.
			case "Block":
				effectsTwo = Instantiate (magicEffects [10]) as GameObject;
				
				int rndNum = Random.Range (0, 4);
				
				effectsTwo.transform.position = blockPos.transform.position;
				
				float xa = effectsTwo.transform.localEulerAngles.x + 90 * rndNum;
				float ya = effectsTwo.transform.localEulerAngles.y + 90 * rndNum;
				float za = effectsTwo.transform.localEulerAngles.z + 90 * rndNum;
				
				effectsTwo.transform.localEulerAngles = new Vector3 (xa, ya, za);
				
				Destroy (effectsTwo, playTime);
				
				break;
			
			// Return also plays a sound through the FrogController on this object's root, passing
			// gubun along.
			case "Return":
				showEffects = true;								

				effectsTwo = Instantiate (magicEffects [7]) as GameObject;
				effectsTwo.transform.position = gameObject.transform.position;
				effectsTwo.transform.rotation = gameObject.transform.rotation;

				// 2010.09.30 릴리즈 시에 사운드 문제 개선
				(gameObject.transform.root.gameObject.GetComponent (typeof(FrogController)) as FrogController).PlayReturnSound (gubun);
				
				Destroy (effectsTwo, playTime);

				StartCoroutine ("TimingControl", playTime);
					
				break;
		}
	}
	
	/// <summary>
	/// Clears showEffects immediately, ending the follow for whichever effect is current.
	/// </summary>
	public void DestroyFlatEffect ()
	{
        // 2010.02.02 조건문 추가
        if (null != saveFlatEffect)
        {
            Destroy(saveFlatEffect);
        }
		
		showEffects = false;
	}
	
	public void DestroyInkEffect ()
	{
		inkObj.guiTexture.enabled = false;
	}

	/// <summary>
	/// Each call takes a new generation number. After t - 0.1 seconds only the newest call clears
	/// showEffects, so an older, shorter effect ending does not stop a newer one from following.
	/// Example: a 5-second effect started at 0 and another started at 2 keep the flag set until
	/// 6.9.
	/// </summary>
	private IEnumerator TimingControl (float t)
	{
		int timing = ++timingCount;
		yield return new WaitForSeconds(t - 0.1f);
		if (timing == timingCount)
			showEffects = false;
	}
	
	/// <summary>
	/// Hides the ink texture after t - 0.1 seconds.
	/// </summary>
	private IEnumerator TimingControlInk (float t)
	{
		yield return new WaitForSeconds(t - 0.1f);
		inkObj.guiTexture.enabled = false;
	}
	
	private IEnumerator DelayTime ()
	{
		yield return new WaitForSeconds(5);

		StopCoroutine ("DelayTime");
	}
	
	/// <summary>
	/// Spawns magicEffects[8] and destroys it after 0.34 seconds.
	/// </summary>
	public void PlaySpeedMotionBlur (Vector3 pos)
	{
		GameObject speedMotionBlur = Instantiate (magicEffects [8]) as GameObject;
		Destroy(speedMotionBlur, 0.34f);
	}
	
	/// <summary>
	/// Returns the index of the first player, among at most min(iNewNoAttandedPlayer, 4), whose
	/// rule is "player". If none matches, the loop ends with _id at the bound and -1 is returned.
	/// Example: rules "ai", "player" give 1.
	/// </summary>
	private int getLocalFrogID ()
	{
		int _id = 0;
		for (_id = 0; _id < GameInfo.iNewNoAttandedPlayer && _id < 4; _id++)
		{
			if (GameInfo.gamePlayers [_id].rule == "player")
			{
				break;
			}
		}
		
		if (_id != GameInfo.iNewNoAttandedPlayer && _id != 4)
		{
			return _id;
		}
		return -1;
	}
}
