/*
 * Extends the V2 grid format with a saved camera pose. Saving copies the unit grid into V2 records
 * and the given LHCameraInfo into CameraInfo, serializes the whole handler with LHFileManager,
 * then drops the grid array. Loading from a file or a byte array resets, deserializes into an
 * object reference that starts as this handler, rebuilds every occupied, non-None cell through the
 * picking plane, and finally converts the stored camera data into an LHCameraInfo for
 * LHCamera.SetInGameCamera. That last step switches the camera to InGameIso mode, so a load always
 * ends in that mode.
 */
using UnityEngine;

/// <summary>
/// 클래스 LHDataHandler_V3
/// 기존 V2에서 Camera 정보 추가
/// </summary>
[System.Serializable]
public class LHDataHandler_V3
{
	/// <summary>
	/// Grid of V2 records indexed [x,y] like the units array; empty positions are null.
	/// </summary>
	public LHUnit.LHUnitInfo_ToSave_V2[,] SavedGridInfo;
	/// <summary>
	/// Created with the handler, so CopyFrom in SaveToFile has an object to write into. Reset
	/// leaves it alone, so the last saved camera data stays here.
	/// </summary>
	public LHCameraInfo_ToSave CameraInfo = new LHCameraInfo_ToSave();

	public void SaveToFile(string filePath, LHUnit[,] units, LHCameraInfo cameraInfo)
	{
		Debug.Log("SaveToFile\n");
		Debug.Log("Maingrid : " + units.GetLength(0) + "/" + units.GetLength(1) + "\n");
		
		CopyUnitInfo_ToSaveData(units, ref SavedGridInfo);
		CameraInfo.CopyFrom(cameraInfo);

		Debug.Log("SaveToFile : " + filePath + "\n");
		LHFileManager.Serialize_SaveFile(filePath, this);
		Reset();
	}

	/// <summary>
	/// Clears only the grid; CameraInfo is kept.
	/// </summary>
	private void Reset()
	{
		if(SavedGridInfo != null)
		{
			System.Array.Clear(SavedGridInfo, 0, SavedGridInfo.Length);
			SavedGridInfo = null;				
		}		
	}

	/// <summary>
	/// Shape matches units; a unit at (0,3) produces a record at [0,3], and cells without a unit
	/// stay null.
	/// </summary>
	private void CopyUnitInfo_ToSaveData(LHUnit[,] units, ref LHUnit.LHUnitInfo_ToSave_V2[,] saveInfo)
	{
		int xSize = units.GetLength(0);
		int ySize = units.GetLength(1);

		saveInfo = new LHUnit.LHUnitInfo_ToSave_V2[xSize,ySize];

		for(int y=0; y<units.GetLength(1); y++)
		{
			for(int x=0; x<units.GetLength(0); x++)
			{
				if(units[x,y] != null)
				{
					saveInfo[x,y] = new LHUnit.LHUnitInfo_ToSave_V2();
					saveInfo[x,y].CopyFromUnitInfo(ref units[x,y].UnitInfo);						
				}
			}
		}
	}

	/// <summary>
	/// Units are created before the camera switches, and the camera receives a new LHCameraInfo
	/// filled by CopyTo rather than the deserialized object. A result that is not an
	/// LHDataHandler_V3 throws InvalidCastException at the cast.
	/// </summary>
	public void LoadFromFile(string filePath, LHPickingPlane pickingPlane, LHCamera camera)
	{
		Debug.Log("LoadFromFile\n");
		Reset();
		object o = this;
		LHFileManager.Deserialize_LoadFile(filePath, ref o);

		LHDataHandler_V3	saveData = (LHDataHandler_V3)o;
		LoadGridData_FromGridInfo(saveData.SavedGridInfo, pickingPlane);
		LHCameraInfo cameraInfo = new LHCameraInfo();
		saveData.CameraInfo.CopyTo(ref cameraInfo);
		camera.SetInGameCamera(cameraInfo);
	}
	
	/// <summary>
	/// Identical to LoadFromFile apart from the byte-array source and the size log.
	/// </summary>
	public void LoadFromWWW(byte[] bytes, LHPickingPlane pickingPlane, LHCamera camera)
	{
		Debug.Log("LoadFromFile\n");
		Debug.Log("bytes size : " + bytes.Length);
		Reset();
		object o = this;
		LHFileManager.Deserialize_FromWWW(bytes, ref o);

		LHDataHandler_V3	saveData = (LHDataHandler_V3)o;
		LoadGridData_FromGridInfo(saveData.SavedGridInfo, pickingPlane);
		LHCameraInfo cameraInfo = new LHCameraInfo();
		saveData.CameraInfo.CopyTo(ref cameraInfo);
		camera.SetInGameCamera(cameraInfo);
	}

	//Load Grid - wdungeonmaingrid
	private void LoadGridData_FromGridInfo(LHUnit.LHUnitInfo_ToSave_V2[,] savedInfo, LHPickingPlane pickingPlane)
	{
		// Null cells and cells with UnitType None are skipped. Each remaining cell sets its colour
		// before the unit is created at (x,y).
		Debug.Log("mainGrid ------------------------------\n");
		for(int y=0; y<savedInfo.GetLength(1); y++)
		{
			for(int x=0; x<savedInfo.GetLength(0); x++)
			{
				if(savedInfo[x,y] != null)
				{
					if(savedInfo[x,y].UnitType != eUnitType.None)
					{
						//InitUnitInfo, LHUnitManager.cs
						LHUnit.LHUnitInfo	unitInfo = new LHUnit.LHUnitInfo();
						savedInfo[x,y].CopyToUnitInfo(ref unitInfo);
						
						LHUnitManager.SetUnitColor(savedInfo[x,y].UnitColor, savedInfo[x,y].UnitType);
						pickingPlane.CreateUnit_GridPos(new LHPoint2D(x,y), unitInfo);
					}
				}
			}
		}
	}

	/// <summary>
	/// Allocates a new grid of the same size and copies each existing unit's info with CopyFrom.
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
					unitInfo[x,y].CopyFrom(units[x,y].UnitInfo);											
				}
			}
		}
	}
}
