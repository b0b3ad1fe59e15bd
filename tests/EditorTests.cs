/*
 * End-to-end checks of the level editor driven by host commands: palette and colour window,
 * creating units by click, drag and sized block, editing a selection, undo and redo, save, new and
 * load including the version-2 format, camera controls, and panel toggles. Results are read back
 * from units, tile colours, visible objects and printed output.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTests
{
	[Fact]
	public void E1_PaletteButtonChoosesTheUnitAndTheColourWindowSetsItsColour()
	{
		using Play play = new Play();
		LHUIUnitSelect select = Play.Find<LHUIUnitSelect>();
		// A second LHInput_Create in the scene must not cause any "[Error]" line.
		new GameObject("SecondCreateInput").AddComponent<LHInput_Create>();
		play.Run("type SizeX 3", "press ColorRay");
		Assert.DoesNotContain("[Error]", play.Output);

		Assert.Equal(eUnitType.ColorRay, LHInput_Create.NowCreateUnitInfo.UnitType);
		Assert.True(select.RotatableCheck.value);
		Assert.False(select.MovableCheck.value);
		// SizeX was typed as 3 but reads "1" once ColorRay is chosen.
		Assert.Equal("1", Play.Find<LHTopUI>().m_CreateSizeX.value);
		Assert.NotNull(Play.Active("ColorPick"));

		// Choosing a colour closes the colour window. RayDir3 sets RayDirs[2] to Right, the Orange
		// picked after RayColor2 goes to MultipleColors[1], and hovering GrowSpread shows its
		// variation panel.
		play.Run("press Green", "press Movable", "press RayDir3", "press RayColor2", "press Orange", "hover GrowSpread");
		Assert.Null(Play.Active("ColorPick"));
		Assert.True(LHInput_Create.NowCreateUnitInfo.IsMovable);
		Assert.Equal(eUnitDirection.Right, LHInput_Create.NowCreateUnitInfo.RayDirs[2]);
		Assert.Equal(eUnitColor.Orange, LHInput_Create.NowCreateUnitInfo.MultipleColors[1]);
		Assert.NotNull(Play.Active("GrowSpreadVariation"));

		// Choosing ColorRay again keeps the Green picked earlier.
		play.Run("press ColorRay", "cell 4 4");
		Assert.Equal(eUnitColor.Green, Play.Unit(4, 4).UnitInfo.UnitColor);
	}

	[Fact]
	public void E2_ClickDragAndSizedBlockCreateUnitsAndReleaseRecordsAStep()
	{
		using Play play = new Play();
		string board = play.Run("press ColorSpread", "press Red", "cell 2 3", "board");
		Assert.Equal(eUnitColor.Red, Play.Tile(1, 3));
		Assert.Contains("unit (2,3) ColorSpread Red dir=None movable", board);

		play.Run("press ColorSpread", "press Blue", "point 1 1", "down", "point 2 1", "point 3 1", "up");
		for (int x = 1; x <= 3; x++)
			Assert.Equal(eUnitColor.Blue, Play.Unit(x, 1).UnitInfo.UnitColor);
		// The three-cell drag counts as one step, so the history holds two entries.
		Assert.Equal(2, Play.Find<LHTopUI>().m_UndoMultiSystem.m_History.Count);

		// A Colorable placed on (2,3) replaces the red spread, so tile (1,3) loses its colour. A
		// 2x3 block at (6,5) covers x 6 to 7 and y 5 to 7.
		play.Run("press Colorable", "press Yellow", "cell 2 3", "type SizeX 2", "type SizeY 3", "cell 6 5");
		Assert.Equal(eUnitType.Colorable, Play.Unit(2, 3).UnitInfo.UnitType);
		Assert.Equal(eUnitColor.None, Play.Tile(1, 3));
		for (int x = 6; x <= 7; x++)
			for (int y = 5; y <= 7; y++)
				Assert.Equal(eUnitType.Colorable, Play.Unit(x, y).UnitInfo.UnitType);
		Assert.True(Play.Unit(8, 5) == null && Play.Unit(6, 8) == null);

		// Create has no UIInput, so the size stays 2x3 and the block at (9,8) fills only (9,8) and
		// (9,9) inside the grid. The count of 12 is 3 from the drag, 1 at (2,3), 6 in the first
		// block and these 2.
		Assert.Contains("Create has no UIInput", play.Run("cell 9 8", "type Create 2"));
		Assert.NotNull(Play.Unit(9, 9));
		Assert.Equal(12, Play.Find<LHUnitManager>().GetUnitList().Count);
	}

	[Fact]
	public void E3_SelectedUnitsAreRotatedCopiedCutPastedAndDeleted()
	{
		using Play play = new Play();
		LHInput_Select select = Play.Find<LHInput_Select>();
		play.Run("press ColorRay", "press Green", "cell 1 1", "press ColorSpread", "press Red", "cell 3 1", "cell 5 5", "press Select", "cell 1 1");
		Assert.Single(select.m_NowSelectedObjects);
		Assert.Single(select.m_NowSelectedGizmos);

		// R turns the selected ray to Top, and the copy pasted at (1,6) keeps that direction and
		// the rotatable flag.
		play.Run("key R", "key C", "point 1 6", "key V");
		Assert.Equal(eUnitDirection.Top, Play.Unit(1, 1).UnitInfo.UnitDirection);
		Assert.Equal(eUnitDirection.Top, Play.Unit(1, 6).UnitInfo.UnitDirection);
		Assert.True(Play.Unit(1, 6).UnitInfo.IsRotatable);

		// Between cut and paste, the click on (1,6) does not replace what was cut: the paste logs
		// posToPaste once, puts the ColorRay at (7,7) and keeps (1,6).
		play.Run("key LeftControl X", "cell 1 6", "point 7 7");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(play.Run("key LeftControl V"), "posToPaste"));
		Assert.True(Play.Unit(1, 1) == null);
		Assert.Equal(eUnitType.ColorRay, Play.Unit(7, 7).UnitInfo.UnitType);
		Assert.NotNull(Play.Unit(1, 6));

		// A box from (2,0) to (4,2) selects only (3,1), and Delete removes that unit alone.
		play.Run("point 2 0", "down", "point 4 2", "up");
		Assert.Same(Play.Unit(3, 1), Assert.Single(select.m_NowSelectedObjects));
		play.Run("key Delete");
		Assert.True(Play.Unit(3, 1) == null);
		Assert.NotNull(Play.Unit(5, 5));

		// The Top direction set by rotating in select mode carries over to the next ColorRay
		// created.
		play.Run("press Create", "press ColorRay");
		Assert.Equal(eUnitDirection.Top, LHInput_Create.NowCreateUnitInfo.UnitDirection);
	}

	[Fact]
	public void E4_UndoAndRedoWalkTheRecordedSteps()
	{
		using Play play = new Play();
		play.Run("press ColorSpread", "press Red", "cell 1 1", "cell 2 2", "cell 3 3", "key LeftControl Z");
		Assert.True(Play.Unit(3, 3) == null);
		Assert.NotNull(Play.Unit(2, 2));

		play.Run("press Undo");
		Assert.True(Play.Unit(2, 2) == null);
		// Tile (1,2) stays red from the spread at (1,1) after (2,2) is undone.
		Assert.Equal(eUnitColor.Red, Play.Tile(1, 2));

		play.Run("key LeftControl Y", "press Redo");
		Assert.NotNull(Play.Unit(2, 2));
		Assert.NotNull(Play.Unit(3, 3));
	}

	[Fact]
	public void E5_SaveNewAndLoadRestoreTheGridAndTheInGameCamera()
	{
		using Play play = new Play();
		string path = Path.Combine(play.DataDir, "level");
		LHCamera camera = Play.Find<LHCamera>();
		// Top is chosen as the in-game camera. Saving a path without a suffix writes path +
		// ".cpd", and New empties the grid.
		play.Run("press ColorSpread", "press Red", "cell 2 3", "pick CameraList Top", "press SetInGameCamera",
			"press Save", "type FilePath " + path, "press OK", "press New");
		Assert.True(File.Exists(path + ".cpd"));
		Assert.True(Play.Unit(2, 3) == null);

		play.Run("pick CameraList Perspective", "press Load", "type FilePath " + path, "press OK");
		Assert.Equal(eUnitColor.Red, Play.Unit(2, 3).UnitInfo.UnitColor);
		// Loading switches to the saved in-game camera even though Perspective was picked:
		// InGameIso mode, height 8, orthographic.
		Assert.Equal(eCameraMode.InGameIso, camera.m_NowMode);
		Assert.Equal(8f, camera.transform.position.y, 3);
		Assert.True(camera.GetComponent<Camera>().orthographic);

		// SaveForce rewrites the loaded file without a dialog, so the reload finds (4,4).
		play.Run("pick CameraList Top", "cell 4 4", "press SaveForce", "press New", "press Load", "type FilePath " + path, "press OK");
		Assert.NotNull(Play.Unit(4, 4));

		// Closing the dialog with X and submitting an empty path both write nothing, leaving one
		// .cpd file and create mode active.
		play.Run("press Save", "press X", "press Save", "type FilePath ", "press OK");
		Assert.Single(Directory.GetFiles(play.DataDir, "*.cpd"));
		Assert.Equal(eInputMode.eCreateUnit, Play.Find<LHUserInput>().NowInputMode);
	}

	[Fact]
	public void E5_LoadOldReadsWhatTheVersion2HandlerSaved()
	{
		using Play play = new Play();
		string path = Path.Combine(play.DataDir, "old.cpd");
		play.Run("press ColorRay", "press Blue", "press RayDir1", "cell 3 3");
		new LHDataHandler_V2().SaveToFile(path, Play.Find<LHGridPreFab>()._GridData);

		play.Run("press New", "press LoadOld", "type FilePath " + path, "press OK");
		// RayDir1 becomes RayDirs[0] Top, and the ray colours (3,6) above its unit.
		Assert.Equal(eUnitDirection.Top, Play.Unit(3, 3).UnitInfo.RayDirs[0]);
		Assert.Equal(eUnitColor.Blue, Play.Tile(3, 6));
	}

	[Fact]
	public void E6_CameraModesKeysMouseAndZoomMoveTheCamera()
	{
		using Play play = new Play();
		LHCamera camera = Play.Find<LHCamera>();
		Vector3 start = camera.transform.position;

		// W held for 0.5 s (30 frames) moves the camera forward in z; with LeftShift the same hold
		// moves it more than twice as far.
		play.Run("key W 0.5");
		float walked = camera.transform.position.z - start.z;
		Assert.True(walked > 0f);
		play.Run("press CameraReset", "key LeftShift W 0.5");
		Assert.True(camera.transform.position.z - start.z > 2f * walked);

		// After H, a right-button drag of 100 pixels turns the camera about y.
		play.Run("press CameraReset", "key H 0.5", "move 600 300", "down 1", "move 700 300", "up 1");
		Assert.NotEqual(0f, camera.transform.rotation.eulerAngles.y);
		play.Run("press CameraReset", "press ZoomIn");
		Assert.True(camera.transform.position.y < start.y);

		// In Top mode, a scroll of 0.1 gives an orthographic size of 5.5.
		play.Run("pick CameraList Top", "axis Mouse ScrollWheel 0.1");
		Assert.Equal(eCameraMode.Top, camera.m_NowMode);
		Assert.Equal(5.5f, camera.GetComponent<Camera>().orthographicSize, 3);
	}

	[Fact]
	public void E7_PanelsFoldAndGridAndHelpToggle()
	{
		using Play play = new Play();
		UISprite leftPanel = Play.Active("LeftPanel").GetComponent<UISprite>();
		int shown = leftPanel.leftAnchor.absolute;

		// The first press folds the panel's left anchor to 0, and the second restores the offset
		// it had.
		play.Run("press LeftPanel");
		Assert.Equal(0, leftPanel.leftAnchor.absolute);
		play.Run("press LeftPanel");
		Assert.Equal(shown, leftPanel.leftAnchor.absolute);

		// ToggleGrid hides both the picking plane's renderer and the grid panel; ToggleHelp shows
		// the help layer.
		play.Run("press ToggleGrid", "press ToggleHelp");
		Assert.False(Play.Find<LHPickingPlane>().GetComponent<Renderer>().enabled);
		Assert.Null(Play.Active("GridPanel(Clone)"));
		Assert.NotNull(Play.Active("HelpLayer"));
	}
}
