// Stand-in for Unity: immediate-mode GUI that records the controls of each OnGUI pass; a Button is clicked by the host's pending GUI click.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		internal struct Control
		{
			public string Kind;
			public Rect Rect;
			public string Text;
		}

		internal static List<Control> Pass = new List<Control>();
		internal static List<Control> LastPass = new List<Control>();
		internal static Vector2? PendingClick;

		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; } = new GUISkin();

		public static bool Button(Rect position, string text)
		{
			Pass.Add(new Control { Kind = "Button", Rect = position, Text = text });
			// Any pending click point inside the rectangle counts at once, where Unity's button
			// needs a press and release over it.
			return PendingClick.HasValue && position.Contains(PendingClick.Value);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Pass.Add(new Control { Kind = "Box", Rect = position, Text = text });
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Pass.Add(new Control { Kind = "Texture", Rect = position, Text = "" });
		}
	}
}
