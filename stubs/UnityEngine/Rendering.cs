// Stand-ins for Unity's rendering, animation and particles: blank placeholders that keep their
// names and state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		/// <summary>
		/// Unlike Unity, where material gives this renderer its own copy, both properties here read
		/// and write one shared Material object.
		/// </summary>
		public Material material { get { return shared; } set { shared = value; } }
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
		public Material[] materials { get { return new[] { shared }; } set { if (value.Length > 0) shared = value[0]; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// The bounds are built from the transform's position and lossy scale, not from the mesh's
		/// extent as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void CloneState(Component from) { shared = new Material(((Renderer)from).shared); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Skybox : Behaviour { public Material material; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static Color ambientLight = Color.gray;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object { public float length = 1f; }

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight;
		public WrapMode wrapMode;
		public bool enabled;
		public float length = 1f;
	}

	// Clips are known by name; a clip plays for its length (1 s, or until stopped when it loops).
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public static bool Verbose;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float startedAt;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name adds a new state here, while Unity returns null.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		public bool Play() { return Play(clip != null ? clip.name : "", PlayMode.StopSameLayer); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return Play(); }
		/// <summary>
		/// This always returns true and ignores mode, while Unity returns false when the clip
		/// cannot be played.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			playing = name;
			startedAt = Time.time;
			if (Verbose) Debug.Log("[animation] " + gameObject.name + " plays " + name);
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { startedAt = Time.time; }
		public void Sample() { }
		public bool isPlaying { get { return playing != null && IsPlaying(playing); } }
		public bool IsPlaying(string name)
		{
			if (playing != name) return false;
			AnimationState s = this[name];
			WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time - startedAt < s.length / System.Math.Max(s.speed, 0.0001f);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 localVelocity, worldVelocity;
		public int particleCount;
		public void Emit() { particleCount++; }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}

	public class ParticleAnimator : Component { public bool autodestruct; }

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; }
}
