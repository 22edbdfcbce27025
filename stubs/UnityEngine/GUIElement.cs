// Stand-in for Unity's GUITexture and GUIText: screen elements placed by their transform's viewport
// position, scale and pixel inset; they draw nothing, but the player lists and taps them.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
		public bool HitTest(Vector3 screenPosition) { return enabled && GetScreenRect().Contains(screenPosition); }
		/// <summary>
		/// This stub ignores the camera, which Unity uses to map the point onto the element.
		/// </summary>
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// Unity's rule: the viewport position, less half the scaled screen size, plus the pixel inset.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w * 0.5f + pixelInset.x, p.y * Screen.height - h * 0.5f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Material material = new Material();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1f;

		// A plain estimate of the text's extent: 8 by 16 pixels a character.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - 16 * lines.Length, 8 * longest, 16 * lines.Length);
		}
	}

	public enum TextAlignment { Left, Center, Right }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		readonly System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; }
		public void SetTexture(string property, Texture t) { if (property == "_MainTex") mainTexture = t; else textures[property] = t; }
		public Texture GetTexture(string property) { Texture t; return property == "_MainTex" ? mainTexture : textures.TryGetValue(property, out t) ? t : null; }
		/// <summary>
		/// This and SetTextureScale ignore any property but _MainTex; Unity sets the offset or
		/// scale of any texture property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale(string property, Vector2 scale) { if (property == "_MainTex") mainTextureScale = scale; }
		/// <summary>
		/// Only _Color is kept here; Unity sets any colour property by name.
		/// </summary>
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; }
	}
}
