// The engine stand-in's frame loop: the scene's objects, script callbacks and messages by name,
// coroutines, Invoke timers, destruction at the end of the frame, and work posted from other threads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Queue<Action> posted = new Queue<Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedAccumulator;

		// Set by Application.Quit; the player ends when it sees it.
		public static bool QuitRequested;

		class InvokeTimer { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static void Register(GameObject go) { objects.Add(go); }
		public static GameObject[] AllObjects() { return objects.ToArray(); }

		// Runs an action on the main thread at the start of the next frame.
		public static void Post(Action action) { lock (posted) posted.Enqueue(action); }

		// Empties the scene and resets the clock: a new scene, or a fresh test.
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			lock (posted) posted.Clear();
			fixedAccumulator = 0f;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- activity ----
		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.gameObject.activeInHierarchy) Wake(mb);
		}
		internal static void Activated(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			foreach (Component c in root.GetComponentsInChildren(typeof(MonoBehaviour))) Wake((MonoBehaviour)c);
		}
		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (Component c in go.GetComponentsInChildren(typeof(MonoBehaviour), true))
			{
				MonoBehaviour mb = (MonoBehaviour)c;
				if (now && mb.gameObject.activeInHierarchy) Wake(mb);
				else if (!now) Sleep(mb);
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Wake(mb);
			else if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null); }
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb.enabled && !mb.enableSent && !mb.destroyed) { mb.enableSent = true; Call(mb, "OnEnable", null); }
		}
		static void Sleep(MonoBehaviour mb)
		{
			coroutines.RemoveAll(co => co.owner == mb);
			if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null); }
		}

		// ---- messages by name ----
		static MethodInfo Method(Type type, string name, bool withValue)
		{
			string key = type.FullName + ":" + name + ":" + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 1 && withValue) { found = m; break; }
					if (n == 0 && found == null) found = m;
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		// Calls the named method on the behaviour, with or without its parameter; one that returns
		// IEnumerator starts as a coroutine. False when the behaviour has no such method.
		public static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name, true);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, null);
			return true;
		}

		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name, true);
			if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			return m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
		}

		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && Call(mb, name, value)) any = true;
			}
			return any;
		}

		// Sends a message to every active object, as the plugins' callbacks do.
		public static void SendToAll(string name, object value)
		{
			foreach (GameObject go in AllObjects()) if (!go.destroyed && go.activeInHierarchy) Deliver(go, name, value);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			co.waitingFor = y;
			co.fixedWait = y is WaitForFixedUpdate;
			if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
		}

		static bool Ready(Coroutine co)
		{
			object y = co.waitingFor;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is WWW) return ((WWW)y).isDone;
			// Any other yield value, null among them, resumes at the next frame's coroutine pass
			// after Update; Unity resumes some yield types, such as end-of-frame waits, at other
			// points of the frame.
			return !co.fixedWait;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner && (methodName == null || co.methodName == methodName)) { co.done = true; coroutines.Remove(co); }
		}

		static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (fixedStep != co.fixedWait) continue;
				if (fixedStep || Ready(co)) { co.fixedWait = false; Advance(co); }
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeTimer { owner = mb, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Exists(i => i.owner == mb && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeTimer i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				if (i.owner.gameObject.activeInHierarchy || i.repeat <= 0f) Call(i.owner, i.method, null);
			}
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object o, float delay) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component comp in go.components.ToArray()) if (!(comp is Transform)) DestroyNow(comp);
				go.transform.AttachTo(null);
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null); }
					if (mb.awoken) Call(mb, "OnDestroy", null);
					coroutines.RemoveAll(co => co.owner == mb);
					invokes.RemoveAll(i => i.owner == mb);
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// ---- the frame ----
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in AllObjects())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) yield return mb;
				}
			}
		}

		static void Each(string callback)
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (!mb.started) continue;
				Call(mb, callback, null);
			}
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
		}

		// One frame of `realDelta` seconds of real time.
		public static void Step(float realDelta)
		{
			Action[] work;
			lock (posted) { work = posted.ToArray(); posted.Clear(); }
			Time.BeginFrame(realDelta);
			foreach (Action a in work) a();
			StartPending();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each("FixedUpdate");
				Physics.Step();
				RunCoroutines(true);
				Time.inFixedStep = false;
			}
			Each("Update");
			RunInvokes();
			RunCoroutines(false);
			Each("LateUpdate");
			GUI.BeginPass();
			// OnGUI runs once a frame here, one pass that both records what is shown and takes a
			// pending press or typed text; Unity calls it several times a frame, once per GUI
			// event.
			Each("OnGUI");
			GUI.EndPass();
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}
	}
}
