/*
 * Checks rules of play: how two spreads blend, how rays stop and reflect, how far grow units
 * reach, the bounds of stage navigation, and completion with no colorable unit.
 */
using Xunit;

public class GameRuleTests
{
	[Theory]
	[InlineData(eUnitColor.Red, eUnitColor.Green, eUnitColor.Yellow)]
	[InlineData(eUnitColor.Green, eUnitColor.Blue, eUnitColor.Emerald)]
	[InlineData(eUnitColor.Blue, eUnitColor.Yellow, eUnitColor.Green)]
	[InlineData(eUnitColor.Yellow, eUnitColor.Purple, eUnitColor.Red)]
	[InlineData(eUnitColor.Purple, eUnitColor.Blue, eUnitColor.Marine)]
	[InlineData(eUnitColor.Red, eUnitColor.Red, eUnitColor.Red)]
	[InlineData(eUnitColor.Orange, eUnitColor.Blue, eUnitColor.Orange)]
	public void NeighbouringSpreadsBlendByTheTable(eUnitColor first, eUnitColor second, eUnitColor blended)
	{
		using Play play = new Play();
		// Spreads at (1,1) and (3,1) meet on (2,1), whose colour must match the row's third value;
		// Orange with Blue stays Orange.
		play.Run("press ColorSpread", "press " + first, "cell 1 1", "press ColorSpread", "press " + second, "cell 3 1");

		Assert.Equal(blended, Play.Tile(2, 1));
	}

	[Fact]
	public void RayStopsAtABlockingUnitAndTurnsAtAReflector()
	{
		using Play play = new Play();
		// The red ray from (0,0) colours (2,0), and the green spread at (5,0) owns (6,0).
		play.Run("press ColorRay", "press Red", "press RayDir3", "cell 0 0", "press ColorSpread", "press Green", "cell 5 0");
		Assert.Equal(eUnitColor.Red, Play.Tile(2, 0));
		Assert.Equal(eUnitColor.Green, Play.Tile(6, 0));

		// The blue ray reaches the reflector at (8,6) and goes on to (0,6), while (8,7) beyond the
		// reflector stays uncoloured.
		play.Run("press RayDir3", "press RayDir1", "press ColorRay", "press Blue", "cell 8 2", "press Reflector", "press Gray", "cell 8 6");
		Assert.Equal(eUnitColor.Blue, Play.Tile(8, 6));
		Assert.Equal(eUnitColor.Blue, Play.Tile(0, 6));
		Assert.Equal(eUnitColor.None, Play.Tile(8, 7));
	}

	[Fact]
	public void GrowUnitReachesAsFarAsItsStepAlongItsAxis()
	{
		using Play play = new Play();
		// The saved direction is written straight into the static dictionary before GrowSpread is
		// pressed.
		LHInput_Create.m_UnitDirectionSaved[eUnitType.GrowSpread] = eUnitDirection.Right;
		play.Run("press GrowSpread", "press Red", "cell 2 5", "press RayDir1", "press GrowSpread", "press Blue", "cell 7 1");

		Assert.Equal(eUnitColor.Red, Play.Tile(2, 8));
		Assert.Equal(eUnitColor.Red, Play.Tile(3, 7));
		Assert.Equal(eUnitColor.None, Play.Tile(2, 9));
		Assert.Equal(eUnitColor.None, Play.Tile(2, 6));
		Assert.Equal(eUnitColor.Blue, Play.Tile(4, 1));
		Assert.Equal(eUnitColor.Blue, Play.Tile(9, 2));
		Assert.Equal(eUnitColor.None, Play.Tile(3, 1));
		Assert.Equal(eUnitColor.None, Play.Tile(6, 1));
	}

	[Fact]
	public void StageArrowsLeadOnlyToClearedStagesAndAWrongIndexIsRefused()
	{
		using Play play = new Play("--mode Game", "IsStageDataExist=1 LastStageIndex=1 Stage_3_IsClear=1");
		LHStageManager stages = Play.Find<LHStageManager>();

		Assert.True(stages.CanMovePrev(1));
		Assert.False(stages.CanMoveNext(1));
		Assert.True(stages.CanMoveNext(3));
		Assert.False(stages.CanMovePrev(3));
		Assert.False(stages.CanMoveNext(0));
		Assert.False(stages.CanMovePrev(4));
		Assert.Contains("[Error] nowStageIndex is wrong", play.Output);
	}

	[Fact]
	public void StageMovesWrapAroundAndAWrongStageIsRefused()
	{
		using Play play = new Play("--mode Game", "IsStageDataExist=1 LastStageIndex=3");
		LHGameManager game = Play.Find<LHGameManager>();

		// With three stages, next from 3 wraps to 1 and prev from 1 wraps back to 3. Indexes 4 and
		// 0 are refused and leave the index at 3.
		game.GoToNextStage(null);
		Assert.Equal(1, game.GetStageIndex());
		Assert.Equal(eUnitType.Colorable, Play.Unit(3, 4).UnitInfo.UnitType);
		game.GoToPrevStage(null);
		Assert.Equal(3, game.GetStageIndex());

		game.GoToStage(null, 4);
		game.GoToStage(null, 0);
		Assert.Equal(3, game.GetStageIndex());
		Assert.Contains("[Error] wrong stage index", play.Output);
	}

	[Fact]
	public void BoardWithoutColorableUnitsIsNeverComplete()
	{
		using Play play = new Play();
		LHGridPreFab grid = Play.Find<LHGridPreFab>();
		play.Run("press ColorSpread", "press Red", "cell 1 1");
		// A lone spread gives no colorable unit and so no completion; a red Colorable beside the
		// red spread completes the board.
		grid.CheckAllUnitComplete();
		Assert.False(grid.IsColorableExist);
		Assert.False(grid.IsCompleteAllUnits);

		play.Run("press Colorable", "press Red", "cell 2 1");
		grid.CheckAllUnitComplete();
		Assert.True(grid.IsCompleteAllUnits);
	}
}
