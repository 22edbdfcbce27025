using UnityEngine;
using System.Collections;

public class EffectSounds : MonoBehaviour {
	public AudioClip[] effect;
	public AudioClip[] item;

	public void AudioPlayer(string kind, int idx) {}
}
