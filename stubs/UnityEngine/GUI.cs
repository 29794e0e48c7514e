// Stand-in for Unity's immediate-mode GUI: not Unity. Nothing is drawn; every call of the frame
// is recorded for the start's `screen` command, and a button answers this frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		/// <summary>A copy of the current skin's style of that name.</summary>
		public GUIStyle(string styleName)
		{
			GUIStyle s = GUI.skin.GetStyle(styleName);
			name = s.name;
			fontSize = s.fontSize;
			alignment = s.alignment;
			normal = new GUIStyleState { textColor = s.normal.textColor };
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle GetStyle(string styleName) => styleName == "button" ? button : styleName == "box" ? box : label;
	}

	public static class GUI
	{
		static GUISkin current, builtIn = new GUISkin { name = "default" };
		static Vector2? click;
		/// <summary>What the last frame drew, a line each in drawing order.</summary>
		public static List<string> Drawn => drawing;
		static List<string> drawing = new List<string>();

		public static GUISkin skin { get => current ?? builtIn; set => current = value; }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		internal static void Reset()
		{
			current = null;
			builtIn = new GUISkin { name = "default" };
			drawing = new List<string>();
		}

		internal static void BeginFrame(Vector2? frameClick)
		{
			drawing = new List<string>();
			click = frameClick;
			matrix = Matrix4x4.identity;
		}

		static void Record(string kind, string text, Rect r) =>
			drawing.Add($"{kind} \"{text?.Replace("\n", "\\n")}\" ({r.x:0}, {r.y:0}, {r.width:0}, {r.height:0})");

		/// <summary>True when this frame's click, read through GUI.matrix, lies in the rect; the click is then used up.</summary>
		static bool Clicked(Rect r)
		{
			if (click == null || matrix.scale.x == 0f || matrix.scale.y == 0f) return false;
			Vector2 p = click.Value;
			Vector2 local = new Vector2((p.x - matrix.translation.x) / matrix.scale.x, (p.y - matrix.translation.y) / matrix.scale.y);
			if (!r.Contains(local)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", text, position);
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image)
		{
			Record("button", image?.name, position);
			return Clicked(position);
		}

		public static void Label(Rect position, string text, GUIStyle style) => Record("label", text, position);
		public static void DrawTexture(Rect position, Texture image) => Record("texture", image?.name, position);
	}
}
