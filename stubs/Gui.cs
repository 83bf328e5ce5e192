// Stand-in for the game engine's immediate-mode GUI (not the engine): GUI, GUISkin, GUIStyle, TextAnchor; every drawn item is recorded for the host.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public static GUIStyle none { get; } = new GUIStyle();
		public int fontSize;
		public TextAnchor alignment;
		public float fixedWidth;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin currentSkin = defaultSkin;
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;
		static bool clickTaken;
		internal static List<GuiItem> items = new List<GuiItem>();

		public static bool enabled = true;
		public static Color color = Color.white;
		public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }

		internal static void BeginFrame() { items = new List<GuiItem>(); clickTaken = false; }
		internal static void ResetState()
		{
			enabled = true; color = Color.white; skin = null;
			offsets.Clear(); offset = Vector2.zero;
		}

		static Rect Record(string kind, Rect r, string text)
		{
			r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			items.Add(new GuiItem { Kind = kind, Text = text ?? "", Rect = r, Disabled = !enabled });
			return r;
		}
		static string TexName(Texture t) => t == null ? "null" : t.name ?? "";

		// True in the release frame for the first enabled button holding both the press and the release point.
		static bool Click(string text, Rect position)
		{
			Rect r = Record("Button", position, text);
			if (!enabled || clickTaken || !Input.GetMouseButtonUp(0) || !r.Contains(Host.pressPoint) || !r.Contains(Host.Pointer)) return false;
			return clickTaken = true;
		}
		static bool Repeat(string text, Rect position)
		{
			Rect r = Record("RepeatButton", position, text);
			return enabled && Host.held && r.Contains(Host.Pointer);
		}

		public static bool Button(Rect position, string text) => Click(text, position);
		public static bool Button(Rect position, string text, GUIStyle style) => Click(text, position);
		public static bool Button(Rect position, Texture image) => Click(TexName(image), position);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Click(TexName(image), position);
		public static bool RepeatButton(Rect position, string text) => Repeat(text, position);
		public static bool RepeatButton(Rect position, string text, GUIStyle style) => Repeat(text, position);
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Repeat(TexName(image), position);
		public static void Label(Rect position, string text) => Record("Label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text);
		public static void Box(Rect position, string text) => Record("Box", position, text);
		public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, text);
		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, TexName(image));

		// While held inside its rect, takes the value under the pointer.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			// The slider follows the pointer only while the pointer is inside its rect; Unity
			// keeps dragging a grabbed slider after the pointer leaves it.
			if (enabled && Host.held && r.Contains(Host.Pointer) && r.width > 0)
				value = leftValue + Mathf.Clamp01((Host.Pointer.x - r.x) / r.width) * (rightValue - leftValue);
			Record("HorizontalSlider", position, value.ToString(CultureInfo.InvariantCulture));
			return value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Push(offset);
			// The scroll position comes back as given and nothing is clipped, so the view never
			// scrolls by input, unlike Unity, whose scroll view changes the returned position on
			// drag or wheel and clips to position.
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero; }
	}
}
