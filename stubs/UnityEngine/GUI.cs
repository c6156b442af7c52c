// Stand-in for the game engine's immediate-mode GUI, not a renderer and no layout engine: each
// frame records, as text, what OnGUI drew (labels, boxes, buttons, toggles, toolbar entries and the
// names of drawn textures), and a control whose text the host pressed acts once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static string tooltip = "";
		public static readonly List<string> drawn = new List<string>();
		public static string pressed;

		// An empty text or a see-through colour draws nothing to read.
		internal static void Draw(string kind, string text)
		{
			if (text != "" && color.a > 0) drawn.Add(kind + ": " + text);
		}

		internal static bool Press(string kind, string text)
		{
			Draw(kind, text);
			if (text != pressed) return false;
			pressed = null;
			return true;
		}

		public static void Label(Rect position, string text) => Draw("Label", text);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", text);
		public static void Box(Rect position, string text) => Draw("Box", text);
		public static bool Button(Rect position, string text) => Press("Button", text);
		public static bool Button(Rect position, Texture image) => Press("Button", image.name);
		public static void DrawTexture(Rect position, Texture image) => Draw("Texture", image.name);

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
				if (Press(i == selected ? "Tab [x]" : "Tab [ ]", texts[i])) selected = i;
			return selected;
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// Layout calls do nothing in this stub and every Rect is ignored, unlike Unity, which
		/// places and clips controls by them; only the drawn text is kept.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options) => GUI.Draw("Label", text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("Label", text);
		public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Draw("Label", image.name);
		public static void Label(GUIContent content, params GUILayoutOption[] options) => GUI.Draw("Label", content.ToString());
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("Label", content.ToString());
		public static void Box(string text, params GUILayoutOption[] options) => GUI.Draw("Box", text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Press("Button", text);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Press(value ? "Toggle [x]" : "Toggle [ ]", text) != value;
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}

	public class GUILayoutOption { }

	public class GUIContent
	{
		public string text, tooltip;
		public Texture image;
		public GUIContent(string text, Texture image, string tooltip = "") { this.text = text; this.image = image; this.tooltip = tooltip; }
		public override string ToString() => (text + " " + image?.name + " " + tooltip).Trim();
	}

	public class GUIStyle
	{
		public Font font;
		/// <summary>
		/// A style name gives a new blank style in this stub, whereas Unity looks the name up in
		/// the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName) => new GUIStyle();
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
	}
}
