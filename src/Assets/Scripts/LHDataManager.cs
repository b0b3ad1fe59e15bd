/*
 * Saves a grid of LHUnit objects by serializing LHUnitInfo objects directly, without a separate
 * save record type, and rebuilds units from a file or a byte array. SaveToFile copies five fields
 * of each unit into GridInfo, serializes the whole manager through LHFileManager, then drops the
 * array. Loading resets, deserializes into an object reference that starts as this manager, and
 * passes each loaded LHUnitInfo straight to the picking plane, skipping null cells and type None.
 */
using UnityEngine;

[System.Serializable]
public class LHDataManager
{
	/// <summary>
	/// Indexed [x,y] to match the units array; null cells mean empty positions.
	/// </summary>
	public LHUnit.LHUnitInfo[,] GridInfo;

	public void SaveToFile(string filePath, LHUnit[,] units)
	{
		Debug.Log("SaveToFile\n");
		Debug.Log("Maingrid : " + units.GetLength(0) + "/" + units.GetLength(1) + "\n");

		// Rebuilds GridInfo with the units' dimensions before serialization.
		CopyUnitDataToUnitInfo(units, ref GridInfo);

		Debug.Log("SaveToFile : " + filePath + "\n");
		LHFileManager.Serialize_SaveFile(filePath, this);
		Reset();
	}

	private void Reset()
	{
		if(GridInfo != null)
		{
			System.Array.Clear(GridInfo, 0, GridInfo.Length);
			GridInfo = null;				
		}		
	}

	/// <summary>
	/// Copies only type, colour, direction and the two movable/rotatable flags; any other
	/// LHUnitInfo members keep the values a new LHUnitInfo gets.
	/// </summary>
	public static void CopyUnitDataToUnitInfo(LHUnit[,] units, ref LHUnit.LHUnitInfo[,] unitInfo)
	{
		int xSize = units.GetLength(0);
		int ySize = units.GetLength(1);

		unitInfo = new LHUnit.LHUnitInfo[xSize,ySize];

		for(int y=0; y<units.GetLength(1); y++)
		{
			for(int x=0; x<units.GetLength(0); x++)
			{
				if(units[x,y] != null)
				{
					unitInfo[x,y] = new LHUnit.LHUnitInfo();
					unitInfo[x,y].UnitType = units[x,y].UnitInfo.UnitType;
					unitInfo[x,y].UnitColor = units[x,y].UnitInfo.UnitColor;
					unitInfo[x,y].UnitDirection = units[x,y].UnitInfo.UnitDirection;
					unitInfo[x,y].IsMovable = units[x,y].UnitInfo.IsMovable;
					unitInfo[x,y].IsRotatable = units[x,y].UnitInfo.IsRotatable;
				}
			}
		}
	}

	/// <summary>
	/// A deserialized object that is not an LHDataManager throws InvalidCastException at the cast.
	/// </summary>
	public void LoadFromFile(string filePath, LHPickingPlane pickingPlane)
	{
		Debug.Log("LoadFromFile\n");
		Reset();
		object o = this;
		LHFileManager.Deserialize_LoadFile(filePath, ref o);

		LHDataManager	saveData = (LHDataManager)o;
		LoadGridData_FromGridInfo(saveData.GridInfo, pickingPlane);
	}
	
	public void LoadFromWWW(byte[] bytes, LHPickingPlane pickingPlane)
	{
		Debug.Log("LoadFromFile\n");
		Reset();
		object o = this;
		LHFileManager.Deserialize_FromWWW(bytes, ref o);

		LHDataManager	saveData = (LHDataManager)o;
		LoadGridData_FromGridInfo(saveData.GridInfo, pickingPlane);
	}


	//Load Grid - wdungeonmaingrid
	private void LoadGridData_FromGridInfo(LHUnit.LHUnitInfo[,] unitInfo, LHPickingPlane pickingPlane)
	{
		// For each cell that is not None, the colour is set for its type, then the deserialized
		// LHUnitInfo itself is handed to CreateUnit_GridPos without being copied.
		Debug.Log("mainGrid ------------------------------\n");
		for(int y=0; y<unitInfo.GetLength(1); y++)
		{
			for(int x=0; x<unitInfo.GetLength(0); x++)
			{
				if(unitInfo[x,y] != null)
				{
					if(unitInfo[x,y].UnitType != eUnitType.None)
					{
						LHUnitManager.SetUnitColor(unitInfo[x,y].UnitColor, unitInfo[x,y].UnitType);
						pickingPlane.CreateUnit_GridPos(new LHPoint2D(x,y), unitInfo[x,y]);
					}
				}
			}
		}
	}
}
