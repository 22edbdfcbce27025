// Stand-in for Unity's audio: nothing is heard; a source keeps its clip and state, and with the
// player's --verbose each Play prints one line.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public static bool Verbose;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public AudioClip lastPlayed;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); } }
		public float time { get { return playing ? Time.time - startedAt : 0f; } }
		public void Play() { playing = true; startedAt = Time.time; lastPlayed = clip; Heard(clip, volume); }
		public void Stop() { playing = false; }
		/// <summary>
		/// Pause here is the same as Stop, so time falls back to 0, where Unity keeps the paused
		/// position.
		/// </summary>
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; Heard(c, volume * volumeScale); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { PlayClipAtPoint(c, position, 1f); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { Heard(c, volume); }

		static void Heard(AudioClip c, float volume)
		{
			if (Verbose) Debug.Log("[audio] " + (c == null ? "(no clip)" : c.name) + " at volume " + (volume * AudioListener.volume).ToString("0.00"));
		}
	}
}
