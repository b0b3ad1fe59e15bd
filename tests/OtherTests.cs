/*
 * Runs three engine behaviours through their own Play sessions: the CIScene start scene bringing
 * up a board only after about a second, a saved grid coming back through older file readers, and
 * the file dialog logging a coloured line when it starts. Each test types commands into the
 * session, then checks the printed text or live components found with Play.Find.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OtherTests
{
	[Fact]
	public void O1_CISceneLoadsMainSceneAfterOneSecond()
	{
		using Play play = new Play("--scene CIScene --mode Editor");
		// The 0.9 second wait stays under one second, so the board is not there yet.
		Assert.Contains("no board in this scene", play.Run("cell 2 2", "wait 0.9"));
		Assert.Null(Play.Find<LHProcess>());

		// Another 0.2 seconds brings the total to 1.1, past the one-second switch, so the board
		// now accepts a placement.
		play.Run("wait 0.2", "press ColorSpread", "press Red", "cell 2 2");
		Assert.Equal(eUnitType.ColorSpread, Play.Unit(2, 2).UnitInfo.UnitType);
	}

	[Theory]
	[InlineData("DataManager")]
	[InlineData("Version1")]
	[InlineData("Version1FromWWW")]
	public void O2_OlderFormatsRebuildTheSavedGrid(string format)
	{
		using Play play = new Play();
		string path = Path.Combine(play.DataDir, "old.cpd");
		LHGridPreFab grid = Play.Find<LHGridPreFab>();
		// Three unit types and colours on separate cells, so the printed board covers more than
		// one kind.
		play.Run("press ColorSpread", "press Red", "cell 2 3", "press Colorable", "press Blue", "cell 5 5", "press Reflector", "press Gray", "cell 7 1");
		string saved = play.Run("board");
		// The DataManager format has its own writer; Version1 and Version1FromWWW share one file
		// and differ only in how it is read back.
		if (format == "DataManager")
			new LHDataManager().SaveToFile(path, grid._GridData);
		else
			new LHDataHandler().SaveToFile(path, grid._GridData);

		play.Run("press New");
		if (format == "DataManager")
			new LHDataManager().LoadFromFile(path, grid.PickingPlane);
		else if (format == "Version1")
			new LHDataHandler().LoadFromFile(path, grid.PickingPlane);
		else
			new LHDataHandler().LoadFromWWW(File.ReadAllBytes(path), grid.PickingPlane);
		// The grid is reset after every load path and before the board is printed again.
		grid.ResetGridSystem();

		// The whole printed board must match the one printed before saving.
		Assert.Equal(saved, play.Run("board"));
	}

	[Fact]
	public void O3_FileDialogLogsTestInYellowAtStart()
	{
		using Play play = new Play();
		GameObject dialog = new GameObject("FileDialog");
		// UILabel is added before LHFileDialog, so it is already on the object when the dialog
		// starts.
		dialog.AddComponent<UILabel>();
		dialog.AddComponent<LHFileDialog>();
		play.Run("wait 0.1");

		Assert.Contains("<color=yellow>Test!</color>", play.Output);
		Assert.NotNull(dialog.GetComponent<LHFileDialog>().m_Text);
	}
}
