/*
 * Fires each particle emitter in order, one every `delay` seconds, with an optional sound for each
 * shot.
 */
using UnityEngine;
using System.Collections;

public class FireWork : MonoBehaviour {
	public GameObject[] fireworks;
	public bool sndEffect = true;
	public float delay = 0.5f;
    private EffectSounds _effectSounds;
	
	void Start () {
		_effectSounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
		StartCoroutine(ShootFireWork());
	}
	
	/// <summary>
	/// Each emitter is switched on and left emitting. For example, three emitters with the default
	/// 0.5 s delay take 1.5 s to start all of them.
	/// </summary>
	IEnumerator ShootFireWork() {
		for (int i = 0; i < fireworks.Length; i++) {
			if (sndEffect == true) {
                _effectSounds.AudioPlayer("effect", 3);
			}
			(fireworks[i].GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).emit = true;
			yield return new WaitForSeconds(delay);
		}
	}
}
