using UnityEngine;
using System.Collections;

// The game's sound effects, played once through this object's AudioSource at the effect volume.
public class EffectSounds : MonoBehaviour {
	public AudioClip[] effect;
	public AudioClip[] item;

	public void AudioPlayer(string kind, int idx) {
		// Any kind other than "item" picks from the effect clips.
		audio.PlayOneShot(kind == "item" ? item[idx] : effect[idx], GameInfo.fxVolume);
	}
}
