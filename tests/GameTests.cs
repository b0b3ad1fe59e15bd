/*
 * End-to-end checks of the game mode: the first stage's setup, swapping and rotating units,
 * clearing a stage and fading to the next, menu arrows and world map, sound buttons, exit menus
 * per platform, progress kept across restarts, the dev overlay, and mobile loading. Most results
 * are read from printed "[Sound]" lines, unit and tile state, and which objects are active.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Prefix for starting values; OnStage + 3 gives "IsStageDataExist=1 LastStageIndex=3".
	/// </summary>
	const string OnStage = "IsStageDataExist=1 LastStageIndex=";

	[Fact]
	public void G1_StartLoadsTheFirstStageWithItsCameraAndMusic()
	{
		using Play play = new Play("--mode Game");
		LHCamera camera = Play.Find<LHCamera>();

		Assert.Contains("[Sound] BGM", play.Output);
		Assert.Equal("1", Play.StageIndex);
		Assert.Equal(eUnitType.Colorable, Play.Unit(3, 4).UnitInfo.UnitType);
		Assert.Equal(eUnitColor.Blue, Play.Tile(3, 4));
		Assert.Equal(eCameraMode.InGameIso, camera.m_NowMode);
		Assert.Equal(6f, camera.transform.position.y, 3);
	}

	[Fact]
	public void G2_TappingTwoMovableUnitsSwapsThemAndReblends()
	{
		using Play play = new Play("--mode Game");
		LHUnit blue = Play.Unit(2, 4);
		// The first tap picks up the blue unit and shows the ghost on the other movable unit at
		// (6,4).
		Assert.Contains("[Sound] PickUp", play.Run("cell 2 4"));
		Assert.True(Play.Unit(6, 4).GhostForMove.activeSelf);

		// The second tap swaps them. After 0.6 s (36 frames) the blue unit sits at (6.5, 0, 4.5),
		// the centre of cell (6,4), and tile (3,4) reblends red.
		Assert.Contains("[Sound] SetDown", play.Run("cell 6 4", "wait 0.6"));
		Assert.Same(blue, Play.Unit(6, 4));
		Assert.Equal(new Vector3(6.5f, 0f, 4.5f), blue.transform.localPosition);
		Assert.Equal(eUnitColor.Red, Play.Tile(3, 4));
		Assert.False(blue.GhostForMove.activeSelf);
	}

	[Fact]
	public void G2_MovableGrowAndColourChangeUnitsSwapToo()
	{
		using Play play = new Play("--mode Game", OnStage + 3);
		LHUnit grow = Play.Unit(6, 6);
		// Both units are made movable by setting the flag directly.
		grow.UnitInfo.IsMovable = Play.Unit(3, 3).UnitInfo.IsMovable = true;

		Assert.Contains("[Sound] SetDown", play.Run("cell 6 6", "cell 3 3", "wait 0.6"));
		Assert.Same(grow, Play.Unit(3, 3));
	}

	[Fact]
	public void G2_TappingTheSameUnitAFixedUnitOrNothingDropsTheSelection()
	{
		using Play play = new Play("--mode Game");
		// Tapping the same unit, the fixed one at (8,8) or the empty cell (5,8) gives CantMove,
		// hides the ghost and changes no colour.
		foreach (string second in new[] { "cell 2 4", "cell 8 8", "cell 5 8" })
		{
			Assert.Contains("[Sound] CantMove", play.Run("cell 2 4", second, "wait 0.6"));
			Assert.False(Play.Unit(6, 4).GhostForMove.activeSelf);
		}
		Assert.Equal(eUnitColor.Blue, Play.Unit(2, 4).UnitInfo.UnitColor);

		play.Run("press Menu_Closed", "cell 5 8");
		Assert.NotNull(Play.Active("Menu_Closed"));
	}

	[Fact]
	public void G3_TappingRotatableUnitsTurnsThemAndReblends()
	{
		using (Play play = new Play("--mode Game", OnStage + 2))
		{
			string output = play.Run("cell 1 5", "cell 1 1");
			Assert.Contains("[Sound] ReflectorRotation", output);
			Assert.Contains("[Sound] RayRotation", output);
			Assert.Equal(eUnitDirection.Bottom, Play.Unit(1, 5).UnitInfo.UnitDirection);
			Assert.Equal(eUnitDirection.Top, Play.Unit(1, 1).UnitInfo.RayDirs[1]);
			Assert.Equal(eUnitColor.Green, Play.Tile(1, 9));
		}
		using (Play play = new Play("--mode Game", OnStage + 3))
		{
			string output = play.Run("cell 3 3", "cell 6 6");
			Assert.Contains("[Sound] ColorChange", output);
			Assert.Contains("[Sound] GrowUp2", output);
			Assert.Equal(eUnitColor.Green, Play.Tile(3, 4));
			Assert.Equal(eUnitColor.Yellow, Play.Tile(6, 8));
		}
	}

	[Fact]
	public void G4_ClearingAStageSavesItAndTouchToNextStageFadesToTheNext()
	{
		using Play play = new Play("--mode Game");
		// The swap clears stage 1: the Clear sound, the screen effect, blocked input and a saved
		// clear flag, while TouchToNextStage is not shown yet.
		Assert.Contains("[Sound] Clear", play.Run("cell 2 4", "cell 6 4", "wait 0.6"));
		Assert.True(Play.Find<LHScreenEffect>().IsActive);
		Assert.Equal(eInputMode.eBlocked, Play.Find<LHUserInput>().NowInputMode);
		Assert.Equal(1, PlayerPrefs.GetInt("Stage_1_IsClear", 0));
		Assert.Null(Play.Active("TouchToNextStage"));

		// After 1 s the button is up, and 0.5 s after pressing it the curtain is more than a third
		// opaque; 2 s later stage 2 is loaded and input is back.
		play.Run("wait 1", "press TouchToNextStage", "wait 0.5");
		Assert.True(Play.Find<LHFadeOut>().BlackCurtain.alpha > 0.3f);
		play.Run("wait 2");
		Assert.Equal("2", Play.StageIndex);
		Assert.Equal(eUnitType.ColorRay, Play.Unit(1, 1).UnitInfo.UnitType);
		Assert.Null(Play.Active("BlackCurtain"));
		Assert.Equal(eInputMode.eInGame, Play.Find<LHUserInput>().NowInputMode);
	}

	[Fact]
	public void G5_MenuShowsArrowsTowardsClearedStagesAndAnArrowGoesThere()
	{
		using Play play = new Play("--mode Game", OnStage + "1 Stage_1_IsClear=1");
		play.Run("press Menu_Closed");
		Assert.NotNull(Play.Active("RightArrow"));
		Assert.Null(Play.Active("LeftArrow"));

		play.Run("press RightArrow", "wait 2.5");
		Assert.Equal("2", Play.StageIndex);
		Assert.NotNull(Play.Active("LeftArrow"));
		Assert.Null(Play.Active("RightArrow"));

		play.Run("press Menu_Open");
		Assert.NotNull(Play.Active("Menu_Closed"));
		Assert.Null(Play.Active("LeftArrow"));
	}

	[Fact]
	public void G6_WorldMapDrawsEachStageAndGoesOnlyToClearedOnes()
	{
		using Play play = new Play("--mode Game", OnStage + "2 Stage_1_IsClear=1");
		play.Run("press Menu_Closed", "press WorldMapCall");
		// Button sprites read in object order: stage 1 cleared, stage 2 current, stage 3 blocked.
		string[] sprites = EngineHost.Objects.Select(go => go.GetComponent<LHStageButton>()).Where(b => b != null && b.gameObject.activeInHierarchy)
			.Select(b => b.StageState.spriteName).ToArray();
		Assert.Equal(new[] { "StageButton", "StageButton_Now", "StageButton_Blocked" }, sprites);

		// The blocked third button leaves the stage at 2; the first goes to stage 1 and closes the
		// map.
		play.Run("press StageButton(Clone)#3", "wait 2.5");
		Assert.Equal("2", Play.StageIndex);
		play.Run("press StageButton(Clone)#1", "wait 2.5");
		Assert.Equal("1", Play.StageIndex);
		Assert.Null(Play.Active("WorldMap"));
	}

	[Fact]
	public void G7_SoundAndMusicButtonsSilenceAndRestore()
	{
		using Play play = new Play("--mode Game");
		play.Run("press Menu_Closed", "press Sound_On");
		Assert.DoesNotContain("[Sound] PickUp", play.Run("cell 2 4"));
		play.Run("press Sound_Off");
		Assert.Contains("[Sound] CantMove", play.Run("cell 2 4"));

		Assert.Contains("[Sound] BGM stopped", play.Run("press BGM_On"));
		Assert.NotNull(Play.Active("BGM_Off"));
		// Carriage returns are removed so the check holds with either line ending.
		Assert.Contains("[Sound] BGM\n", play.Run("press BGM_Off").Replace("\r", ""));
	}

	[Fact]
	public void G8_EscapeTogglesTheExitMenuNoClosesItAndYesQuits()
	{
		using (Play play = new Play("--mode Game"))
		{
			play.Run("key Escape");
			Assert.NotNull(Play.Active("ExitMenu"));
			play.Run("press No");
			Assert.Null(Play.Active("ExitMenu"));
			play.Run("key Home", "press Yes");
			Assert.True(play.Session.HasQuit);
		}
		// On Android the Menu key opens the menu and Escape then opens the exit menu; on
		// IPhonePlayer Escape only plays MenuClick.
		using (Play android = new Play("--mode Game --platform Android"))
		{
			android.Run("key Menu", "key Escape");
			Assert.NotNull(Play.Active("Menu_Open"));
			Assert.NotNull(Play.Active("ExitMenu"));
		}
		using (Play iphone = new Play("--mode Game --platform IPhonePlayer"))
		{
			Assert.Contains("[Sound] MenuClick", iphone.Run("key Escape"));
			Assert.Null(Play.Active("ExitMenu"));
		}
	}

	[Fact]
	public void G9_ClearedStagesAndTheLastStageSurviveARestart()
	{
		// Both sessions share this folder, so the second reads what the first saved; finally
		// deletes it even when an assert fails.
		string dataDir = Directory.CreateTempSubdirectory("colorblend").FullName;
		try
		{
			using (Play first = new Play("--mode Game", null, dataDir))
				first.Run("cell 2 4", "cell 6 4", "wait 1.7", "press TouchToNextStage", "wait 2.5");
			using (Play second = new Play("--mode Game", null, dataDir))
			{
				Assert.Equal("2", Play.StageIndex);
				Assert.True(Play.Find<LHStageManager>().StageInfoAll[1].IsClear);
				Assert.False(Play.Find<LHStageManager>().StageInfoAll[2].IsClear);
			}
		}
		finally
		{
			Directory.Delete(dataDir, true);
		}
	}

	[Fact]
	public void G10_DevBuildKeysAndDebugOverlay()
	{
		using Play play = new Play("--mode Game --dev");
		LHStageManager stages = Play.Find<LHStageManager>();
		// With --dev, arrow keys move between stages.
		play.Run("key RightArrow");
		Assert.Equal("2", Play.StageIndex);
		play.Run("key LeftArrow");
		Assert.Equal("1", Play.StageIndex);

		// The GUI overlay's buttons are clicked by caption prefix, and "ui" prints its lines.
		string overlay = play.Run("gui Show", "gui NextStage", "ui");
		Assert.Contains("Stage : 2", overlay);
		Assert.Contains("InputMode : eInGame", overlay);
		play.Run("gui PrevStage", "gui Camera", "gui ToggleGrid", "gui ClearAll");
		Assert.Equal("1", Play.StageIndex);
		Assert.Equal(eCameraMode.Perspective, Play.Find<LHCamera>().m_NowMode);
		Assert.True(Play.Find<LHPickingPlane>().GetComponent<Renderer>().enabled);
		Assert.True(stages.StageInfoAll[3].IsClear);
		play.Run("gui ResetAll", "gui ExecMode");
		Assert.False(stages.StageInfoAll[3].IsClear);
		Assert.Equal(LHProcess.eExecMode.Editor, Play.Find<LHProcess>().ExecuteMode);
		Assert.NotNull(Play.Active("TopPanel"));

		// After Hide and BackQuote, "ui" prints no GUI controls.
		play.Run("gui Hide", "key BackQuote");
		Assert.DoesNotContain("gui ", play.Run("ui"));
	}

	[Fact]
	public void G11_MobileBuildReadsTheStageThroughWWW()
	{
		using Play play = new Play("--mode Game --platform Android");
		// Six frames give the mobile path time to read the stage before the grid is checked.
		play.Run("wait 0.1");
		Assert.Contains("LoadFromAndroid()", play.Output);
		Assert.Equal(eUnitType.Colorable, Play.Unit(3, 4).UnitInfo.UnitType);
		Assert.Equal(eUnitColor.Blue, Play.Tile(3, 4));
		Assert.Equal(6f, Play.Find<LHCamera>().transform.position.y, 3);
	}
}
