using Xunit;

public class EditorTests
{
	[Fact]
	public void E2_ClickOnTheGridCreatesTheChosenUnitAndBlends()
	{
		using Play play = new Play();
		string board = play.Run("press ColorSpread", "press Red", "cell 2 3", "board");

		Assert.Equal(eUnitType.ColorSpread, Play.Unit(2, 3).UnitInfo.UnitType);
		Assert.Equal(eUnitColor.Red, Play.Tile(1, 3));
		Assert.Equal(eUnitColor.Red, Play.Tile(2, 4));
		Assert.Contains("unit (2,3) ColorSpread Red dir=None movable", board);
	}
}
