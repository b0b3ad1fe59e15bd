// Stand-in for Unity: Input, read from the host's device; Down/Up are true in the one frame where the state changed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Delete, Tab, Return, Escape, Space,
		UpArrow, DownArrow, RightArrow, LeftArrow, Home, End, PageUp, PageDown,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		BackQuote, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, Menu,
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		// The device as the host sets it.
		internal static readonly HashSet<KeyCode> DeviceKeys = new HashSet<KeyCode>();
		internal static readonly bool[] DeviceButtons = new bool[3];
		internal static readonly Dictionary<string, float> DeviceAxes = new Dictionary<string, float>();
		internal static Vector3 DeviceMousePosition;

		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>();
		static bool[] s_Buttons = new bool[3], s_PrevButtons = new bool[3];
		static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		internal static void NewFrame()
		{
			s_PrevKeys = s_Keys;
			s_Keys = new HashSet<KeyCode>(DeviceKeys);
			s_PrevButtons = s_Buttons;
			s_Buttons = (bool[])DeviceButtons.Clone();
			s_Axes = new Dictionary<string, float>(DeviceAxes);
			DeviceAxes.Clear();
			mousePosition = DeviceMousePosition;
		}

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => 0;

		public static Touch GetTouch(int index) { return new Touch(); }

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_PrevKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_PrevKeys.Contains(key); }

		public static bool GetMouseButton(int button) { return s_Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_Buttons[button] && !s_PrevButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_Buttons[button] && s_PrevButtons[button]; }

		/// <summary>
		/// An axis name that was not set gives 0 here, where Unity throws for an axis not set up in
		/// its input settings, and no smoothing is applied.
		/// </summary>
		public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float value) ? value : 0f; }
	}
}
