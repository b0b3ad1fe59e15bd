/*
 * Runs the game's Unity project as a console program. Main parses the options, builds one
 * HostSession and feeds it lines from standard input until the game asks to quit or input ends.
 * The session constructor resets the project's static fields, sets the screen, platform, paths and
 * data folder, clears held input, then loads the scene and runs one frame. Execute turns each line
 * into a change of the static device state on UnityEngine.Input, an NGUI OnClick message or a
 * click on an immediate-mode GUI button. It then runs frames so the game reads the change; board
 * and ui print what the scene holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class HostOptions
{
	public LHProcess.eExecMode Mode = LHProcess.eExecMode.Game;
	public bool Dev;
	public string Scene = "MainScene";
	public string DataDir;
	public string Platform;

	/// <summary>
	/// Each option that takes a value reads the next argument through ++i, so "--mode editor" sets
	/// Editor because names match case-insensitively. A trailing "--scene" with nothing after it
	/// throws IndexOutOfRangeException, and an unknown word throws ArgumentException. Parse runs
	/// outside the try block in Main, so either exception ends the program.
	/// </summary>
	public static HostOptions Parse(string[] args)
	{
		HostOptions options = new HostOptions();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--mode": options.Mode = Enum.Parse<LHProcess.eExecMode>(args[++i], true); break;
				case "--dev": options.Dev = true; break;
				case "--scene": options.Scene = args[++i]; break;
				case "--data": options.DataDir = args[++i]; break;
				case "--platform": options.Platform = args[++i]; break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		return options;
	}
}

// Plays Unity's part: loads a scene, runs frames of 1/60 s and turns typed commands into mouse, key and UI events.
public class HostSession
{
	/// <summary>
	/// One frame's time: "wait 0.5" runs Math.Round(0.5 / (1/60)) = 30 frames.
	/// </summary>
	const float Step = 1f / 60f;

	public HostSession(HostOptions options)
	{
		// Comes before every other setup step, so the lines after it all work on the project's
		// starting static state.
		ReloadDomain();
		Screen.SetResolution(1280, 720, false);
		Application.platform = options.Platform == null ? Application.RunningOS : Enum.Parse<RuntimePlatform>(options.Platform, true);
		Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Application.IsQuitRequested = false;
		PlayerPrefs.Folder = options.DataDir;
		UnityEngine.Input.DeviceKeys.Clear();
		Array.Clear(UnityEngine.Input.DeviceButtons);
		Scenes.Register(options);
		EngineHost.LoadScene(options.Scene);
		Frames(1);
	}

	public bool HasQuit => Application.IsQuitRequested;

	// As entering play mode does: the project's static fields start from their initial values.
	static void ReloadDomain()
	{
		// Only the assembly that declares LHProcess is walked; static fields in other assemblies
		// keep their values.
		foreach (Type type in typeof(LHProcess).Assembly.GetTypes())
		{
			// Open generic types have no static storage of their own to set; names starting with
			// "<" are skipped as they stand.
			if (type.IsGenericTypeDefinition || type.Name.StartsWith("<"))
				continue;
			// DeclaredOnly visits each static field once, on its declaring type. Constants and
			// readonly fields are left alone; value types get their default (0, false, a zeroed
			// struct) and references get null.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			// Calls the static constructor directly through its function pointer, because the
			// runtime runs it only once per process; this reassigns the field initializers,
			// readonly ones included.
			if (type.TypeInitializer != null)
				unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		}
	}

	public void Frames(int count)
	{
		// Stops as soon as the game requests quit, so a command can run fewer frames than asked; a
		// count of zero or less runs none.
		for (int i = 0; i < count && !HasQuit; i++)
			EngineHost.Frame();
	}

	public void Execute(string line)
	{
		// Splitting drops empty entries, so a blank or all-space line gives no words and is
		// neither echoed nor run.
		string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0)
			return;
		Console.WriteLine("> " + line.Trim());
		// Third word onward, joined by single spaces: "pick CameraList Top" gives "Top", and "type
		// FilePath " gives "", which type then submits as an empty value.
		string rest = p.Length > 2 ? string.Join(" ", p.Skip(2)) : "";
		switch (p[0])
		{
			// Board() is checked first so a scene without a grid prints a message instead of
			// failing inside CellToScreen; a missing or non-numeric coordinate throws and Main
			// reports it.
			case "cell": if (Board() != null) Click(CellToScreen(int.Parse(p[1]), int.Parse(p[2])), 0); break;
			case "point": if (Board() != null) { UnityEngine.Input.DeviceMousePosition = CellToScreen(int.Parse(p[1]), int.Parse(p[2])); Frames(1); } break;
			case "click": Click(new Vector3(Number(p[1]), Number(p[2]), 0f), 0); break;
			case "move": UnityEngine.Input.DeviceMousePosition = new Vector3(Number(p[1]), Number(p[2]), 0f); Frames(1); break;
			case "down": UnityEngine.Input.DeviceButtons[p.Length > 1 ? int.Parse(p[1]) : 0] = true; Frames(1); break;
			case "up": UnityEngine.Input.DeviceButtons[p.Length > 1 ? int.Parse(p[1]) : 0] = false; Frames(1); break;
			case "key": Keys(p.Skip(1).ToArray()); break;
			// The axis name is every word but the last, and the last word is the value: "axis
			// Mouse ScrollWheel 0.1" sets "Mouse ScrollWheel" to 0.1.
			case "axis": UnityEngine.Input.DeviceAxes[string.Join(" ", p.Skip(1).SkipLast(1))] = Number(p[^1]); Frames(1); break;
			case "press": Press(p[1], -1); break;
			case "hover": Press(p[1], -2); break;
			case "type": Find<UIInput>(p[1], input => { input.value = rest; input.Submit(); }); break;
			case "pick": Find<UIPopupList>(p[1], list => list.value = rest); break;
			case "gui": Gui(string.Join(" ", p.Skip(1))); break;
			case "wait": Frames((int)Math.Round(Number(p[1]) / Step)); break;
			case "board": PrintBoard(); break;
			case "ui": PrintUI(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + p[0]); break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static T FindComponent<T>() where T : Component
	{
		foreach (GameObject go in EngineHost.Objects)
			if (go.GetComponent<T>() is T found)
				return found;
		return null;
	}

	// The scene's grid, or null with a message where it has none.
	static LHGridPreFab Board()
	{
		LHGridPreFab grid = FindComponent<LHGridPreFab>();
		if (grid != null && grid._GridData != null)
			return grid;
		Console.WriteLine("no board in this scene");
		return null;
	}

	/// <summary>
	/// Has no null check of its own; callers go through Board() first. Cell indexes become a
	/// grid-local point through the picking plane, then world space through the grid's transform,
	/// then screen space through Camera.main.
	/// </summary>
	public Vector3 CellToScreen(int x, int y)
	{
		LHGridPreFab grid = FindComponent<LHGridPreFab>();
		return Camera.main.WorldToScreenPoint(grid.transform.TransformPoint(grid.PickingPlane.GetUnitPosInGridPos(new LHPoint2D(x, y))));
	}

	/// <summary>
	/// Position, press and release each get a frame of their own, so the game sees the pointer
	/// arrive before the button goes down, and the button go down before it comes up.
	/// </summary>
	void Click(Vector3 screen, int button)
	{
		UnityEngine.Input.DeviceMousePosition = screen;
		Frames(1);
		UnityEngine.Input.DeviceButtons[button] = true;
		Frames(1);
		UnityEngine.Input.DeviceButtons[button] = false;
		Frames(1);
	}

	/// <summary>
	/// A numeric argument sets the hold time, and the last one wins; every other argument is a
	/// KeyCode name, matched case-insensitively. "key LeftShift W 0.5" holds both keys for 30
	/// frames, and with no number keys are held for one frame. After release one more frame runs so
	/// the game sees the keys go up.
	/// </summary>
	void Keys(string[] args)
	{
		List<KeyCode> keys = new List<KeyCode>();
		float seconds = 0f;
		foreach (string arg in args)
		{
			if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
				seconds = value;
			else
				keys.Add(Enum.Parse<KeyCode>(arg, true));
		}
		UnityEngine.Input.DeviceKeys.UnionWith(keys);
		Frames(Math.Max(1, (int)Math.Round(seconds / Step)));
		UnityEngine.Input.DeviceKeys.ExceptWith(keys);
		Frames(1);
	}

	static GameObject FindActive(string nameAndIndex)
	{
		// "StageButton(Clone)#3" gives the third active UI object of that name in
		// EngineHost.Objects order; without "#" the first is taken, and an index below 1 also
		// gives the first because Skip then skips nothing.
		string[] parts = nameAndIndex.Split('#');
		int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		GameObject found = EngineHost.Objects.Where(go => go.name == parts[0] && go.activeInHierarchy && IsUI(go)).Skip(index - 1).FirstOrDefault();
		if (found == null)
			Console.WriteLine("no active object named " + nameAndIndex);
		return found;
	}

	// A UI click: NGUI sends OnClick to the clicked object.
	void Press(string name, int touchId)
	{
		GameObject go = FindActive(name);
		if (go == null)
			return;
		UICamera.currentTouchID = touchId;
		go.SendMessage("OnClick");
		UICamera.currentTouchID = -1;
		Frames(1);
	}

	void Find<T>(string name, Action<T> action) where T : Component
	{
		GameObject go = FindActive(name);
		if (go == null)
			return;
		T component = go.GetComponent<T>();
		if (component == null)
		{
			Console.WriteLine(name + " has no " + typeof(T).Name);
			return;
		}
		action(component);
		Frames(1);
	}

	void Gui(string caption)
	{
		// Looks through the controls recorded in the last GUI pass for the first button whose
		// caption, with newlines read as spaces, starts with the given text. The click lands on
		// the centre of its rect.
		foreach (GUI.Control control in GUI.LastPass)
			if (control.Kind == "Button" && control.Text.Replace('\n', ' ').StartsWith(caption))
			{
				GUI.PendingClick = new Vector2(control.Rect.x + control.Rect.width / 2f, control.Rect.y + control.Rect.height / 2f);
				Frames(2);
				return;
			}
		Console.WriteLine("no GUI button " + caption);
	}

	static string Short(eUnitColor color)
	{
		// Each cell is 8 characters wide: None prints as ".", longer names are cut to 7 characters
		// and all are padded, so "Purple" becomes "Purple  ".
		string name = color == eUnitColor.None ? "." : color.ToString();
		return (name.Length > 7 ? name.Substring(0, 7) : name).PadRight(8);
	}

	public void PrintBoard()
	{
		LHGridPreFab grid = Board();
		if (grid == null)
			return;
		LHUnit[,] data = grid._GridData;
		int width = data.GetLength(0), height = data.GetLength(1);
		Console.WriteLine("board " + width + "x" + height + ": blended tile colours, row y=" + (height - 1) + " first");
		for (int y = height - 1; y >= 0; y--)
		{
			string row = y.ToString().PadLeft(2) + " | ";
			for (int x = 0; x < width; x++)
				row += Short(grid.BlendingSystem.GetColor(new LHPoint2D(x, y)));
			Console.WriteLine(row.TrimEnd());
		}
		Console.WriteLine("     " + string.Concat(Enumerable.Range(0, width).Select(x => x.ToString().PadRight(8))).TrimEnd());
		int colorable = 0, complete = 0;
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
			{
				LHUnit unit = data[x, y];
				if (!unit)
					continue;
				LHUnit.LHUnitInfo info = unit.UnitInfo;
				string line = "unit (" + x + "," + y + ") " + info.UnitType + " " + info.UnitColor + " dir=" + info.UnitDirection;
				if (info.IsMovable) line += " movable";
				if (info.IsRotatable) line += " rotatable";
				if (info.RayDirs.Any(d => d != eUnitDirection.None)) line += " rays=" + string.Join(",", info.RayDirs);
				if (info.UnitType == eUnitType.MultipleColorSpread) line += " colours=" + string.Join(",", info.MultipleColors);
				// Only checkable units are counted. The summary adds "(all complete)" only when at
				// least one exists and all are complete, so a board with none never shows it.
				if (unit.IsCheckable())
				{
					colorable++;
					bool isDone = unit.CheckState(grid);
					complete += isDone ? 1 : 0;
					line += isDone ? " complete" : " incomplete";
				}
				Console.WriteLine(line);
			}
		Console.WriteLine("colorable units complete: " + complete + "/" + colorable + (colorable > 0 && complete == colorable ? " (all complete)" : ""));
	}

	static bool IsUI(GameObject go)
	{
		return go.GetComponent<UIRect>() != null || go.GetComponent<UIButton>() != null || go.GetComponent<UIToggle>() != null
			|| go.GetComponent<UIInput>() != null || go.GetComponent<UIPopupList>() != null;
	}

	public void PrintUI()
	{
		foreach (GameObject go in EngineHost.Objects)
		{
			if (!go.activeInHierarchy || !IsUI(go))
				continue;
			string line = "ui " + go.name;
			if (go.GetComponent<UILabel>() is UILabel label) line += " text='" + label.text + "'";
			if (go.GetComponent<UIInput>() is UIInput input) line += " value='" + input.value + "'";
			if (go.GetComponent<UIToggle>() is UIToggle toggle) line += " value=" + toggle.value;
			if (go.GetComponent<UIPopupList>() is UIPopupList list) line += " value=" + list.value;
			if (go.GetComponent<UISprite>() is UISprite sprite)
			{
				if (!string.IsNullOrEmpty(sprite.spriteName)) line += " sprite=" + sprite.spriteName;
				if (sprite.alpha < 1f) line += " alpha=" + sprite.alpha.ToString("F2", CultureInfo.InvariantCulture);
				if (go.GetComponent<LHUIFolding>() != null)
					line += " anchors L" + sprite.leftAnchor.absolute + " R" + sprite.rightAnchor.absolute + " B" + sprite.bottomAnchor.absolute + " T" + sprite.topAnchor.absolute;
			}
			Console.WriteLine(line);
		}
		foreach (GUI.Control control in GUI.LastPass)
			Console.WriteLine("gui " + control.Kind + " '" + control.Text.Replace("\n", " | ") + "'");
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		HostSession session = new HostSession(HostOptions.Parse(args));
		string line;
		while (!session.HasQuit && (line = Console.ReadLine()) != null)
		{
			// Only format, argument and index errors are caught and reported, so a badly typed
			// command leaves the session running; any other exception ends Main.
			try { session.Execute(line); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("host: cannot read the arguments of '" + line.Trim() + "'");
			}
		}
		Console.WriteLine("host: " + (session.HasQuit ? "the game quit" : "end of input"));
		return 0;
	}
}
