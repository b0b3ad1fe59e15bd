/*
 * Creates units from the prefab registered for their type, numbers them, and keeps them in a list
 * for removal. Colours are stored per unit type in a static table, indexed by eUnitType's number
 * (0 to 8 fit its 12 slots). SetUnitColor fills the table and CreateUnit_ByType reads it, so a
 * colour picked for a type applies to every later unit of that type.
 */
using UnityEngine;
using System.Collections.Generic;

public class LHUnitManager : MonoBehaviour
{
	static eUnitColor[] UnitColorByType = new eUnitColor[12];
	static int LastUniqueIndex = 0;

	List<LHUnit> UnitList = new List<LHUnit>();

	public static void SetUnitColor(eUnitColor color)
	{
		SetUnitColor(color, LHInput_Create.NowCreateUnitInfo.UnitType);
	}

	public static void SetUnitColor(eUnitColor color, eUnitType unitType)
	{
		UnitColorByType[(int)unitType] = color;
	}

	public LHUnit CreateUnit_ByType(LHUnit.LHUnitInfo unitInfo)
	{
		GameObject obj = Instantiate(Resources.Load("PreFab/Units/" + unitInfo.UnitType)) as GameObject;
		LHUnit unit = obj.GetComponent<LHUnit>();

		unit.UnitInfo.CopyFrom(unitInfo);
		unit.SetColor(UnitColorByType[(int)unitInfo.UnitType]);
		// Numbers start at 1 and are not reused during a run, because LastUniqueIndex is static
		// and removing a unit never lowers it.
		unit.UniqueIndex = ++LastUniqueIndex;

		unit.SetMovable(unit.UnitInfo.IsMovable);
		unit.SetMaterial();
		unit.MakeUnitOutfit();

		UnitList.Add(unit);
		return unit;
	}

	public void RemoveUnit(LHUnit unit)
	{
		UnitList.Remove(unit);
		DestroyImmediate(unit.gameObject);
	}

	public void RemoveAllUnit()
	{
		foreach (LHUnit unit in UnitList)
		{
			DestroyImmediate(unit.gameObject);
		}
		UnitList.Clear();
	}

	public List<LHUnit> GetUnitList()
	{
		return UnitList;
	}
}
