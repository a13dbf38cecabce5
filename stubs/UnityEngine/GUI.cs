// Stands in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin) and Graphics.DrawTexture:
// nothing is rendered; every draw of a frame is recorded in GUI.drawings for the host to print.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleCenter = 4 }

	public enum ScaleMode { StretchToFill }

	public class GUIContent
	{
		public string text;

		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public static GUIStyle none { get { return new GUIStyle(); } }

		// No font metrics: every character is half the font size wide, a line 1.2 times the font size high.
		float Size { get { return fontSize > 0 ? fontSize : 13; } }
		float CharWidth { get { return Size * 0.5f; } }
		float LineHeight { get { return Size * 1.2f; } }

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * CharWidth, lines.Length * LineHeight);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { normal = new GUIStyleState { textColor = Color.white } };

		public GUISkin() { name = "GUISkin"; }
	}

	public static class GUI
	{
		/// <summary>One thing drawn: kind (Label, Texture, Graphics), screen rect, text or texture name, GUI.color at the time.</summary>
		public class Drawing
		{
			public string kind;
			public Rect rect;
			public string text;
			public Color color;

			public override string ToString() { return kind + " " + (text ?? "") + " @(" + rect.x + "," + rect.y + " " + rect.width + "x" + rect.height + ")"; }
		}

		/// <summary>What this frame's OnGUI calls drew, in order.</summary>
		public static readonly List<Drawing> drawings = new List<Drawing>();

		static readonly List<Vector2> offsets = new List<Vector2>();
		static GUISkin currentSkin;

		public static Color color = Color.white;
		public static int depth;

		public static GUISkin skin { get { return currentSkin ?? (currentSkin = new GUISkin()); } }

		internal static void Reset()
		{
			BeginFrame();
			color = Color.white;
			currentSkin = null;
		}

		// Unity starts each OnGUI with the GUI colour back at white
		internal static void BeginFrame()
		{
			color = Color.white;
			drawings.Clear();
			offsets.Clear();
		}

		static Vector2 Offset { get { return offsets.Count > 0 ? offsets[offsets.Count - 1] : Vector2.zero; } }

		internal static void Record(string kind, Rect position, string text, bool inGroup)
		{
			Vector2 o = inGroup ? Offset : Vector2.zero;
			drawings.Add(new Drawing { kind = kind, rect = new Rect(position.x + o.x, position.y + o.y, position.width, position.height), text = text, color = color });
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, true); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, true); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image == null)
			{
				Debug.LogWarning("null texture passed to GUI.DrawTexture");
				return;
			}
			Record("Texture", position, image.name, true);
		}

		public static void BeginGroup(Rect position) { offsets.Add(Offset + new Vector2(position.x, position.y)); }

		// An EndGroup without its BeginGroup is ignored (Unity logs a GUI error).
		public static void EndGroup()
		{
			if (offsets.Count > 0)
				offsets.RemoveAt(offsets.Count - 1);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Add(Offset + new Vector2(position.x, position.y) - scrollPosition);
			return scrollPosition;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		public static void EndScrollView() { EndGroup(); }
	}

	public static class Graphics
	{
		// Drawn in screen coordinates (GUI groups do not move it), recorded like GUI draws.
		public static void DrawTexture(Rect screenRect, Texture texture) { DrawTexture(screenRect, texture, null); }

		public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
		{
			if (texture != null)
				GUI.Record("Graphics", screenRect, texture.name, false);
		}
	}
}
