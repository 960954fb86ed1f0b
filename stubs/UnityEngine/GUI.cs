// Stand-in for the Unity engine (UnityEngine): the legacy immediate GUI. Nothing is drawn; each
// frame's buttons, sliders, labels and drawn textures are listed so the host can see them, and a
// click the host places inside a button's or slider's Rect during OnGUI is answered as Unity
// would (GUI rects have their origin at the top left).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyle
	{
		public string name = "";
		public float fixedWidth, fixedHeight;
		public int fontSize;
	}

	public static class GUI
	{
		// One entry per control drawn in the last OnGUI pass: its kind, label and rect, and the
		// angle RotateAroundPivot had turned the GUI to when it was drawn.
		public struct Control { public string kind, label, owner; public Rect rect; public float angle; }
		public static readonly List<Control> controls = new List<Control>();
		internal static Vector2? click;
		// The turn RotateAroundPivot gives the GUI matrix, kept for the rest of one OnGUI call.
		internal static float angle;
		public static int depth;
		public static Matrix4x4 matrix;
		public static Color color = Color.white;

		// The host clicks here (GUI coordinates) for the next frame's OnGUI.
		public static void Click(Vector2 at) { click = at; }

		static void Add(string kind, string label, Rect r)
		{
			controls.Add(new Control { kind = kind, label = label, rect = r, owner = Engine.CurrentScript, angle = angle });
		}
		static string Label(Texture t) { return t ? t.name : ""; }
		static bool Hit(Rect r) { return click.HasValue && r.Contains(click.Value); }

		public static bool Button(Rect r, string text) { Add("button", text, r); return Hit(r); }
		public static bool Button(Rect r, string text, GUIStyle style) { Add("button", text != "" ? text : style.name, r); return Hit(r); }
		public static bool Button(Rect r, Texture image) { Add("button", Label(image), r); return Hit(r); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { Add("button", Label(image), r); return Hit(r); }

		public static float HorizontalSlider(Rect r, float value, float left, float right) { return HorizontalSlider(r, value, left, right, null, null); }
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
		{
			Add("slider", value.ToString("0.###"), r);
			// The right end's edge takes a click too, and gives the maximum.
			if (!Hit(new Rect(r.x, r.y, r.width + 1, r.height))) return value;
			return left + Mathf.Min(click.Value.x - r.x, r.width) / r.width * (right - left);
		}

		public static void Label(Rect r, string text) { Add("label", text, r); }
		public static void Label(Rect r, string text, GUIStyle style) { Add("label", text, r); }
		public static void Label(Rect r, Texture image) { Add("label", Label(image), r); }
		public static void Box(Rect r, string text) { Add("box", text, r); }
		public static void Box(Rect r, string text, GUIStyle style) { Add("box", text, r); }
		public static void Box(Rect r, Texture image) { Add("box", Label(image), r); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Add("box", Label(image), r); }
		public static void DrawTexture(Rect r, Texture image) { Add("texture", Label(image), r); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { GUI.angle += angle; }
	}
}
