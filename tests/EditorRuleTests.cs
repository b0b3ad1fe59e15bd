/*
 * Checks editor rules through host command strings and direct calls on scene components: the ends
 * of undo history, placement on paste, a version-3 file round trip, grid shifting and the .cpd
 * suffix. Each test builds its own Play and disposes it when done.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorRuleTests
{
	[Fact]
	public void UndoStopsAtBothEndsAndANewStepDropsTheForwardHistory()
	{
		using Play play = new Play();
		LHUndoMulti undo = Play.Find<LHTopUI>().m_UndoMultiSystem;
		LHPickingPlane plane = Play.Find<LHPickingPlane>();
		int cleared = 0;
		play.Run("press ColorSpread", "press Red", "cell 1 1", "cell 2 2", "cell 3 3");

		// At the end of the history Redo does nothing, so the callback never runs.
		undo.Redo(plane, () => cleared++);
		Assert.Equal(0, cleared);
		// After three undos the unit at (2,2) is gone but the one at (1,1) remains.
		play.Run("press Undo", "press Undo", "press Undo");
		Assert.True(Play.Unit(2, 2) == null);
		Assert.NotNull(Play.Unit(1, 1));

		// A new step after undoing replaces the forward history: only two entries are left, the
		// position is last, and Redo cannot bring (3,3) back.
		play.Run("cell 5 5");
		Assert.Equal(2, undo.m_History.Count);
		Assert.True(undo.IsNowPosLast());
		play.Run("press Redo");
		Assert.True(Play.Unit(3, 3) == null);
		Assert.NotNull(Play.Unit(5, 5));
	}

	[Fact]
	public void PasteKeepsTheGroupsShapeFromItsLowestCornerAtTheCursor()
	{
		using Play play = new Play();
		// The box dragged from (0,0) to (3,4) holds units at (1,1) and (2,3). Pasting at (5,5)
		// puts the lowest corner (1,1) there, so (2,3) lands at (6,7), keeping the offset (1,2).
		play.Run("press ColorSpread", "press Red", "cell 1 1", "press Colorable", "press Blue", "cell 2 3",
			"press Select", "point 0 0", "down", "point 3 4", "up", "key C", "point 5 5", "key V");

		Assert.Equal(eUnitType.ColorSpread, Play.Unit(5, 5).UnitInfo.UnitType);
		Assert.Equal(eUnitColor.Blue, Play.Unit(6, 7).UnitInfo.UnitColor);
		Assert.NotNull(Play.Unit(1, 1));

		// Cut removes the originals. Pasting at (2,3) moves (1,1) there and (2,3) to (3,5).
		play.Run("key X", "point 2 3", "key V");
		Assert.True(Play.Unit(1, 1) == null);
		Assert.Equal(eUnitType.ColorSpread, Play.Unit(2, 3).UnitInfo.UnitType);
		Assert.Equal(eUnitType.Colorable, Play.Unit(3, 5).UnitInfo.UnitType);
	}

	[Fact]
	public void Version3FileKeepsEveryUnitFieldAndTheInGameCamera()
	{
		using Play play = new Play();
		string path = Path.Combine(play.DataDir, "v3.cpd");
		LHCamera camera = Play.Find<LHCamera>();
		play.Run("press MultipleColorSpread", "press White", "press RayDir2", "press RayColor2", "press Marine", "cell 6 2");
		LHCameraInfo saved = new LHCameraInfo { CameraMode = eCameraMode.InGameIso, Position = new Vector3(1f, 2f, 3f), Rotation = Quaternion.Euler(30f, 60f, 0f), IsOrthographic = true, OrthographicSize = 4f };
		LHDataHandler_V3 handler = new LHDataHandler_V3();
		handler.SaveToFile(path, Play.Find<LHGridPreFab>()._GridData, saved);

		play.Run("press New");
		handler.LoadFromFile(path, Play.Find<LHPickingPlane>(), camera);
		LHUnit.LHUnitInfo info = Play.Unit(6, 2).UnitInfo;
		Assert.Equal(eUnitType.MultipleColorSpread, info.UnitType);
		Assert.Equal(eUnitColor.White, info.UnitColor);
		Assert.Equal(eUnitDirection.Left, info.RayDirs[1]);
		Assert.Equal(eUnitColor.Marine, info.MultipleColors[1]);
		Assert.True(info.IsRotatable);
		LHCameraInfo loaded = camera.GetCameraInfo(eCameraMode.InGameIso);
		Assert.Equal(eCameraMode.InGameIso, loaded.CameraMode);
		Assert.Equal(3f, loaded.Position.z);
		Assert.Equal(60f, loaded.Rotation.eulerAngles.y, 3);
		Assert.Equal(4f, camera.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void ShiftingMovesEveryUnitOneCellAndDropsWhatLeavesTheGrid()
	{
		using Play play = new Play();
		LHGridPreFab grid = Play.Find<LHGridPreFab>();
		// Shifting right drops the unit at (9,0) off the grid. After up, left and down the
		// remaining unit is back at (0,0), with local position (0.5, 0, 0.5) at that cell's
		// centre.
		play.Run("press ColorSpread", "press Red", "cell 0 0", "cell 9 0");
		LHUnit unit = Play.Unit(0, 0);

		grid.ShiftAllUnitToRight();
		Assert.True(Play.Unit(0, 0) == null);
		Assert.Same(unit, Play.Unit(1, 0));
		Assert.Single(Play.Find<LHUnitManager>().GetUnitList());
		grid.ShiftAllUnitToUp();
		Assert.True(Play.Unit(1, 0) == null);
		grid.ShiftAllUnitToLeft();
		Assert.True(Play.Unit(1, 1) == null);
		grid.ShiftAllUnitToDown();
		Assert.Same(unit, Assert.Single(grid._GridData.Cast<LHUnit>(), u => u != null));
		Assert.Equal(0, unit.PosInGrid.x + unit.PosInGrid.y);
		Assert.Equal(new Vector3(0.5f, 0f, 0.5f), unit.transform.localPosition);
	}

	[Fact]
	public void CpdSuffixIsAddedOnlyWhenMissing()
	{
		using Play play = new Play();
		// The path already ends in .cpd, so the only file is named.cpd, with no second suffix.
		string path = Path.Combine(play.DataDir, "named.cpd");
		play.Run("press ColorSpread", "press Red", "cell 1 1", "press Save", "type FilePath " + path, "press OK");

		Assert.Equal(new[] { path }, Directory.GetFiles(play.DataDir, "*.cpd*"));
	}
}
