// Stand-in for UnityEngine.GUI (immediate-mode GUI): it draws nothing, but remembers what the last
// OnGUI pass showed, so the player can print it, and presses a button or types into a field on request.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		// One thing an OnGUI pass showed, in GUI coordinates (origin top left).
		public class Drawn
		{
			public string kind, text, texture;
			public Rect rect;
			public int field = -1;
			public override string ToString() { return kind + " \"" + text + "\"" + (texture != null ? " [" + texture + "]" : ""); }
		}

		static List<Drawn> current = new List<Drawn>(), last = new List<Drawn>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;
		static int fieldIndex;
		static bool pressPending;
		static Vector2 pressPoint;
		static string pressLabel;
		static int focusedField = -1;
		static int typedField = -1;
		static string typedText;

		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		public static int depth;
		public static bool enabled = true;

		public static List<Drawn> LastPass { get { return last; } }

		// ---- asked by the player ----
		public static void PressAt(Vector2 guiPoint) { pressPending = true; pressPoint = guiPoint; pressLabel = null; }
		public static void PressLabel(string label) { pressPending = true; pressLabel = label; }
		public static bool Type(string text)
		{
			int target = focusedField >= 0 ? focusedField : 0;
			if (!last.Exists(d => d.field == target)) return false;
			typedField = target; typedText = text;
			return true;
		}

		internal static void BeginPass() { current = new List<Drawn>(); offsets.Clear(); offset = Vector2.zero; fieldIndex = 0; }
		internal static void EndPass()
		{
			last = current;
			pressPending = false;
			typedField = -1;
		}
		internal static void Reset() { current = new List<Drawn>(); last = new List<Drawn>(); pressPending = false; focusedField = typedField = -1; skin = new GUISkin(); }

		static Drawn Record(string kind, Rect r, string text, Texture tex)
		{
			Drawn d = new Drawn { kind = kind, text = text ?? "", texture = tex != null ? tex.name : null, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height) };
			current.Add(d);
			return d;
		}
		static bool Pressed(Drawn d)
		{
			if (!pressPending || !enabled) return false;
			bool hit = pressLabel != null ? d.text == pressLabel : d.rect.Contains(pressPoint);
			if (hit) pressPending = false;
			return hit;
		}

		public static void Label(Rect r, string text) { Record("label", r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("label", r, text, null); }
		public static void Label(Rect r, string text, string style) { Record("label", r, text, null); }
		public static void Label(Rect r, Texture image) { Record("label", r, "", image); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("label", r, "", image); }
		public static void Label(Rect r, GUIContent content) { Record("label", r, content.text, content.image); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("label", r, content.text, content.image); }
		public static void Box(Rect r, string text) { Record("box", r, text, null); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("box", r, text, null); }
		public static void Box(Rect r, Texture image) { Record("box", r, "", image); }
		public static void DrawTexture(Rect r, Texture image) { Record("texture", r, "", image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { Record("texture", r, "", image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { Record("texture", r, "", image); }

		public static bool Button(Rect r, string text) { return Pressed(Record("button", r, text, null)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button(Rect r, string text, string style) { return Button(r, text); }
		public static bool Button(Rect r, Texture image) { return Pressed(Record("button", r, "", image)); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, image); }
		public static bool Button(Rect r, Texture image, string style) { return Button(r, image); }
		public static bool Button(Rect r, GUIContent content) { return Pressed(Record("button", r, content.text, content.image)); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Button(r, content); }
		public static bool Button(Rect r, GUIContent content, string style) { return Button(r, content); }

		public static string TextField(Rect r, string text) { return TextField(r, text, -1); }
		public static string TextField(Rect r, string text, int maxLength)
		{
			Drawn d = Record("field", r, text, null);
			d.field = fieldIndex++;
			if (pressPending && pressLabel == null && d.rect.Contains(pressPoint)) focusedField = d.field;
			if (d.field == typedField)
			{
				text = maxLength >= 0 && typedText.Length > maxLength ? typedText.Substring(0, maxLength) : typedText;
				d.text = text;
				typedField = -1;
			}
			return text;
		}
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text, -1); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style) { return TextField(r, text, maxLength); }
		/// <summary>
		/// The mask is ignored: the recorded field shows the plain text, where Unity displays mask
		/// characters in its place.
		/// </summary>
		public static string PasswordField(Rect r, string text, char mask) { return TextField(r, text, -1); }
		public static string PasswordField(Rect r, string text, char mask, int maxLength) { return TextField(r, text, maxLength); }
		public static string PasswordField(Rect r, string text, char mask, GUIStyle style) { return TextField(r, text, -1); }
		public static string PasswordField(Rect r, string text, char mask, int maxLength, GUIStyle style) { return TextField(r, text, maxLength); }
		public static bool Toggle(Rect r, bool value, string text) { return Pressed(Record("toggle", r, text, null)) ? !value : value; }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return Toggle(r, value, text); }
		public static bool Toggle(Rect r, bool value, Texture image, GUIStyle style) { return Pressed(Record("toggle", r, "", image)) ? !value : value; }

		// Inside a scroll view, rects are relative to the view, less the scroll position.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition = new Vector2(Mathf.Clamp(scrollPosition.x, 0f, Mathf.Max(0f, viewRect.width - position.width)), Mathf.Clamp(scrollPosition.y, 0f, Mathf.Max(0f, viewRect.height - position.height)));
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return BeginScrollView(position, scrollPosition, viewRect); }
		public static void EndScrollView() { if (offsets.Count > 0) offset = offsets.Pop(); }
		/// <summary>
		/// No clipping here: a control drawn outside the group's rect is still recorded and can
		/// still be pressed, where Unity clips it away.
		/// </summary>
		public static void BeginGroup(Rect position) { offsets.Push(offset); offset = new Vector2(offset.x + position.x, offset.y + position.y); }
		public static void EndGroup() { if (offsets.Count > 0) offset = offsets.Pop(); }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public Font font;
		public GUIStyle() { }
		/// <summary>
		/// Copies only the name, font size, alignment and font; Unity's copy constructor also
		/// copies the state colours and backgrounds, font style, word wrap and the rest.
		/// </summary>
		public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; alignment = other.alignment; font = other.font; }
		/// <summary>
		/// A string becomes a fresh style carrying just that name; Unity instead looks the name up
		/// in the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	// A skin is an asset in Unity; here a blank one with its named styles.
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
		public Font font;
		public GUIStyle GetStyle(string name)
		{
			// Only the custom styles are searched, so a built-in name such as button gives a fresh
			// style rather than the button field; Unity's lookup also finds the built-in styles.
			foreach (GUIStyle s in customStyles) if (s != null && s.name == name) return s;
			return new GUIStyle { name = name };
		}
	}

	public class Font : Object { }
}
