/*
 * Hosts one HostSession for a test: console output goes into a buffer, the session gets a data
 * folder, and commands run in order with only their own printed text returned. Static helpers look
 * up components across EngineHost.Objects for assertions. Dispose puts the console back and
 * deletes the folder only if Play created it. Parallel tests are off because console redirection
 * and the engine are shared by the whole process.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scene as `dotnet run --project host` does and types commands into it; the engine is one per process.
public sealed class Play : IDisposable
{
	readonly StringWriter m_Output = new StringWriter();
	readonly TextWriter m_Console = Console.Out;
	public readonly string DataDir;
	public readonly HostSession Session;
	readonly bool m_OwnsDataDir;

	// prefs: PlayerPrefs lines to start with; dataDir: a folder kept from an earlier run.
	public Play(string args = "--mode Editor", string prefs = null, string dataDir = null)
	{
		// A folder passed in is kept on Dispose so a later run can reuse it.
		m_OwnsDataDir = dataDir == null;
		DataDir = dataDir ?? Directory.CreateTempSubdirectory("colorblend").FullName;
		if (prefs != null)
			File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.txt"), prefs.Replace(' ', '\n'));
		// Redirected before the session is built, so startup output is captured too.
		Console.SetOut(m_Output);
		Session = new HostSession(HostOptions.Parse((args + " --data " + DataDir).Split(' ', StringSplitOptions.RemoveEmptyEntries)));
	}

	public string Output => m_Output.ToString();

	public string Run(params string[] commands)
	{
		// Buffer length before the commands, so the returned text holds only what these commands
		// printed.
		int start = m_Output.GetStringBuilder().Length;
		foreach (string command in commands)
			Session.Execute(command);
		return m_Output.ToString().Substring(start);
	}

	public static T Find<T>() where T : Component
	{
		// Returns the first match in EngineHost.Objects order, including inactive objects, or null
		// when there is none.
		foreach (GameObject go in EngineHost.Objects)
			if (go.GetComponent<T>() is T found)
				return found;
		return null;
	}

	public static GameObject Active(string name)
	{
		// Unlike Find, skips objects that are not active in the hierarchy.
		foreach (GameObject go in EngineHost.Objects)
			if (go.name == name && go.activeInHierarchy)
				return go;
		return null;
	}

	public static LHUnit Unit(int x, int y)
	{
		return Find<LHGridPreFab>().GetUnit(new LHPoint2D(x, y));
	}

	public static string StageIndex => Find<LHUIInGame>().StageIndex.text;

	public static eUnitColor Tile(int x, int y)
	{
		return Find<LHGridPreFab>().BlendingSystem.GetColor(new LHPoint2D(x, y));
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		if (m_OwnsDataDir)
			Directory.Delete(DataDir, true);
	}
}
