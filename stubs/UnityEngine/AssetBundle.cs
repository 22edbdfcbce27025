// Stand-in for Unity's AssetBundle: a bundle opened from a file:// URL is a blank placeholder whose
// Load / LoadAll return blank objects of the asked type, named after the asset.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object mainAsset { get { return Blank(typeof(Object), name); } }
		public Object Load(string assetName) { return Blank(typeof(Object), assetName); }
		public Object Load(string assetName, Type type) { return Blank(type, assetName); }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }

		static Object Blank(Type type, string assetName)
		{
			Object o;
			if (type == typeof(GameObject)) o = new GameObject(assetName);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(64, 64);
			else if (type == typeof(Object)) o = new Object();
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = assetName;
			return o;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args) { Console.WriteLine("[android] " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))) + ")"); }
		public void Dispose() { }
	}

	// There is no Java here: a call (the TapJoy ad banner's) prints itself and does nothing, as the ad service's stand-in.
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}
