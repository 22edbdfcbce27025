// Stand-in for UnityEngine.Object: names, Unity's "destroyed equals null", Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		string objectName = "";
		internal bool destroyed;
		readonly int instanceId = nextId++;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) EngineLoop.QueueDestroy(o, t); }
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) EngineLoop.DestroyNow(o); }
		/// <summary>
		/// The body is empty, so nothing is marked to outlive a scene load, whereas Unity keeps
		/// such an object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object FindObjectOfType(Type t)
		{
			Object[] all = FindObjectsOfType(t);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (t.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		// A copy of a GameObject with its children and copies of their components, named "X(Clone)";
		// references inside the copied hierarchy point at the copies, as in Unity.
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (root == null) { Object plain = (Object)original.MemberwiseClone(); plain.name = original.name + "(Clone)"; return plain; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			EngineLoop.Activated(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) t.AttachTo(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.Bind(go);
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Only what Unity serializes is copied: public or [SerializeField] fields of serializable types;
		// the rest keeps the values the new component's initializers gave it.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
			to.CloneState(from);
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly) return false;
			if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) return false;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			// Any struct passes this test, even one without [Serializable]. So does any type
			// marked serializable, such as Dictionary, which Unity does not serialize. Those
			// fields are therefore copied into the clone, a dictionary by reference through Remap,
			// where Unity would leave the clone's own initializer values.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsSerializable;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) l.Add(Remap(item, map));
				return l;
			}
			// a [Serializable] class held by value, as Unity copies it
			if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && !(value is IEnumerable))
			{
				object c = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) f.SetValue(c, Remap(f.GetValue(value), map));
				return c;
			}
			return value;
		}
	}
}
