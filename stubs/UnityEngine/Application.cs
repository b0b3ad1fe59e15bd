// Stand-in for Unity: Application, Time, Debug (standard output), QualitySettings, Resources, PlayerPrefs (a plain file), WWW (local files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
	}

	public static class Application
	{
		internal static readonly RuntimePlatform RunningOS =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static RuntimePlatform platform { get; internal set; } = RunningOS;
		public static string streamingAssetsPath { get; internal set; }
		public static int targetFrameRate { get; set; }
		internal static bool IsQuitRequested;

		/// <summary>
		/// This stub only sets a flag for the host to read, whereas Unity's Quit ends the player.
		/// </summary>
		public static void Quit()
		{
			IsQuitRequested = true;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Time
	{
		internal const float FrameStep = 1f / 60f;

		public static float time { get; internal set; }
		/// <summary>
		/// This stub fixes the frame step at 1/60 s, and realtimeSinceStartup returns this same
		/// simulated time; in Unity both follow the real clock.
		/// </summary>
		public static float deltaTime => FrameStep;
		public static float realtimeSinceStartup => time;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		static void Write(string mark, object message)
		{
			string text = (message == null ? "Null" : message.ToString()).TrimEnd('\n').Replace("\n", " | ");
			Console.WriteLine(mark + text);
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		/// <summary>
		/// This stub draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

		internal static void Register(string path, Func<GameObject> builder)
		{
			Prefabs[path] = new GameObject(path, builder);
		}

		public static Object Load(string path)
		{
			return Prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}
	}

	public static class PlayerPrefs
	{
		static string s_Folder;
		static Dictionary<string, int> s_Ints;

		static string FilePath => Path.Combine(s_Folder, "PlayerPrefs.txt");

		// The host names the folder; the default is under the user's home.
		internal static string Folder
		{
			get { return s_Folder; }
			set { s_Folder = value; s_Ints = null; }
		}

		static Dictionary<string, int> Ints
		{
			get
			{
				if (s_Ints != null)
					return s_Ints;
				s_Folder ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".colorblend");
				s_Ints = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int split = line.LastIndexOf('=');
						s_Ints[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
					}
				return s_Ints;
			}
		}

		public static bool HasKey(string key) { return Ints.ContainsKey(key); }
		public static void SetInt(string key, int value) { Ints[key] = value; }
		public static int GetInt(string key, int defaultValue) { return Ints.TryGetValue(key, out int v) ? v : defaultValue; }

		public static void Save()
		{
			Directory.CreateDirectory(s_Folder);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Ints)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class WWW
	{
		public byte[] bytes { get; }
		public bool isDone => true;

		public WWW(string url)
		{
			bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
		}
	}
}
