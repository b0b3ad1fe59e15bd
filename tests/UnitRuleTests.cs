/*
 * Checks unit rules in LHUnitManager and LHUnit: CreateUnit_ByType gives each unit its own copy of
 * the info plus the colour set for its type, SetUnitColor without a type colours the type chosen
 * for creation, removal empties cells at once, and a Colorable counts as complete only while its
 * tile keeps its own colour. Tests mix direct manager calls with typed commands on a fresh
 * session.
 */
using UnityEngine;
using Xunit;

public class UnitRuleTests
{
	/// <summary>
	/// Builds an info with only UnitType set.
	/// </summary>
	static LHUnit.LHUnitInfo Info(eUnitType type)
	{
		LHUnit.LHUnitInfo info = new LHUnit.LHUnitInfo();
		info.UnitType = type;
		return info;
	}

	[Fact]
	public void CreateUnit_ByTypeCopiesTheInfoAndTakesTheColourSetForItsType()
	{
		using Play play = new Play();
		LHUnitManager manager = Play.Find<LHUnitManager>();
		LHUnit.LHUnitInfo info = Info(eUnitType.ColorSpread);
		info.IsMovable = true;
		info.UnitColor = eUnitColor.Green;
		// Set before creation, Blue for ColorSpread replaces the Green in the info.
		LHUnitManager.SetUnitColor(eUnitColor.Blue, eUnitType.ColorSpread);

		LHUnit first = manager.CreateUnit_ByType(info);
		LHUnit second = manager.CreateUnit_ByType(info);
		// Changed after both units exist; first must still be movable, showing it holds its own
		// copy.
		info.IsMovable = false;

		Assert.IsType<LHUnitColorSpread>(first);
		Assert.Equal(eUnitColor.Blue, first.UnitInfo.UnitColor);
		Assert.True(first.UnitInfo.IsMovable);
		Assert.NotSame(info, first.UnitInfo);
		Assert.NotEqual(first.UniqueIndex, second.UniqueIndex);
		// A count of two shows the fresh session starts with no units.
		Assert.Equal(2, manager.GetUnitList().Count);
	}

	[Fact]
	public void SetUnitColorWithoutTypeColoursTheTypeChosenForCreation()
	{
		using Play play = new Play();
		// With no type given, SetUnitColor applies to this chosen creation type, here ColorRay.
		LHInput_Create.NowCreateUnitInfo.UnitType = eUnitType.ColorRay;
		LHUnitManager.SetUnitColor(eUnitColor.Yellow);

		Assert.Equal(eUnitColor.Yellow, Play.Find<LHUnitManager>().CreateUnit_ByType(Info(eUnitType.ColorRay)).UnitInfo.UnitColor);
	}

	[Fact]
	public void RemovedUnitsLeaveTheirCellEmptyAtOnce()
	{
		using Play play = new Play();
		play.Run("press Colorable", "press Red", "cell 1 1", "cell 4 4");
		LHUnitManager manager = Play.Find<LHUnitManager>();

		manager.RemoveUnit(Play.Unit(1, 1));
		// Checked right after RemoveUnit with no wait command, so the cell is empty at once.
		Assert.True(Play.Unit(1, 1) == null);
		Assert.Single(manager.GetUnitList());

		manager.RemoveAllUnit();
		Assert.True(Play.Unit(4, 4) == null);
		Assert.Empty(manager.GetUnitList());
	}

	[Fact]
	public void ColorableIsCompleteOnlyWhenItsTileHasItsOwnColour()
	{
		using Play play = new Play();
		// A red ColorSpread next to the red Colorable at 5 5 gives its tile the same colour.
		play.Run("press Colorable", "press Red", "cell 5 5", "press ColorSpread", "press Red", "cell 4 5");
		LHGridPreFab grid = Play.Find<LHGridPreFab>();
		LHUnit colorable = Play.Unit(5, 5);

		Assert.True(colorable.IsCheckable());
		Assert.True(colorable.CheckState(grid));

		// A blue spread on the other side mixes with the red on 5 5, which turns it purple.
		play.Run("press ColorSpread", "press Blue", "cell 6 5");
		Assert.Equal(eUnitColor.Purple, Play.Tile(5, 5));
		Assert.False(colorable.CheckState(grid));
	}
}
