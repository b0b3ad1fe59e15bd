/*
 * Keeps the level's square grid of units in a two-dimensional array indexed [x, y], and keeps the
 * scene, the blending system and the completion flags in step with it. InitializeGrid must run
 * first, because it sizes the picking plane, marker and blend tiles and allocates the array that
 * the other methods read. Units are placed through SetGrid, SetUnitToGrid or SwapUnit, and each of
 * these also writes the unit's PosInGrid. After a change, callers rebuild visuals with
 * WriteToBlendingSystem and refresh the completion flags with CheckAllUnitComplete.
 */
using UnityEngine;

using System;

// Units' Container
[Serializable]
public class LHGridPreFab : MonoBehaviour
{
	public int GridSizeX;
	public int GridSizeY;

	public float GridUnitWorldSize = 1.0f;
    public float TileOffset = 0.5f;

    /// <summary>
    /// A null cell is empty. This stays null until InitializeGrid runs, so every method that reads
    /// its lengths needs that call first.
    /// </summary>
    private LHUnit[,] GridData;

    public LHUnit[,] _GridData
    {
        get { return GridData; }
        set { GridData = value; }
    }
    
    /// <summary>
    /// The cursor panel spawned by Initialize_Cursor. It is null until then, and the marker methods
    /// check for that.
    /// </summary>
    private LHGridPanel GridMarker = null;

	public GameObject Anchor_GridMarker;

    public LHPickingPlane PickingPlane = null;
	private bool IsPickingPlaneShow;
    
    public LHBlendingSystem BlendingSystem = null;

	// ========================================

	public bool IsCompleteAllUnits = false;
	/// <summary>
	/// Both flags are written by CheckAllUnitComplete. IsCompleteAllUnits ends true only when at
	/// least one checkable unit exists and all of them pass.
	/// </summary>
	public bool IsColorableExist = false;

	// ========================================

	void Awake()
    {
		// PickingPlane must be assigned in the scene, because ShowPickingPlane reads its Renderer.
		IsPickingPlaneShow = true;
        ShowPickingPlane(IsPickingPlaneShow);
	}

	public void ResetGridSystem()
    {
		BlendingSystem.Reset ();
		WriteToBlendingSystem ();
	}

	/// <summary>
	/// Clears the flags and rebuilds blend data from the units still in the grid; the units
	/// themselves stay in place.
	/// </summary>
	public void ResetGame()
	{
		IsCompleteAllUnits = false;
		IsColorableExist = false;

		ResetGridSystem ();
	}

    #region GridPreFab

    /// <summary>
    /// Makes a square grid, so gridSize 8 gives an 8 x 8 array. The picking plane gets this grid
    /// before its conversion methods are used. The new array leaves every cell empty.
    /// </summary>
    public void InitializeGrid(int gridSize)
    {
        GridSizeX = gridSize;
        GridSizeY = gridSize;

        PickingPlane.InitializePickingPlane(this);
        PickingPlane.ResetPosAndScale(GridSizeX);

        Initialize_Cursor();

        BlendingSystem.Initialize_BlendTiles(GridSizeX, GridSizeY, TileOffset);

        GridData = new LHUnit[GridSizeX, GridSizeY];

        Debug.Log("Initialize_GridData\n" + "Dimension 0 : " + GridData.GetLength(0) + " / Dimension 1 : " + GridData.GetLength(1));

		BlendingSystem.Reset();
    }

    /// <summary>
    /// Returns null both for an empty cell and for a position outside the grid.
    /// </summary>
    public LHUnit GetMainGridData(LHPoint2D pos)
    {
        if (!CheckMainGridRange(pos))
            return null;

        return GridData[pos.x, pos.y];
    }

    /// <summary>
    /// Writes unit into pos when the cell is empty or isForce is set; with isForce an occupant is
    /// overwritten without being removed. A non-null unit also gets PosInGrid and the cell's local
    /// position. Null just clears the cell.
    /// </summary>
    private bool SetGrid(LHPoint2D pos, LHUnit unit, bool isForce = false)
    {
        if (!CheckMainGridRange(pos))
            return false;

        if (isForce || GridData[pos.x, pos.y] == null)
        {
            GridData[pos.x, pos.y] = unit;

            if (unit != null)
            {
                unit.PosInGrid = pos;
                unit.transform.localPosition = PickingPlane.GetUnitPosInGridPos(pos);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike SetGrid, this records only the cell and PosInGrid and never moves the transform;
    /// LHPickingPlane.CreateUnitToGrid positions the unit before calling it.
    /// </summary>
    public bool SetUnitToGrid(LHPoint2D pos, LHUnit unit)
    {
        if (CheckMainGridRange(pos) && GridData[pos.x, pos.y] == null)
        {
            unit.PosInGrid = pos;
            GridData[pos.x, pos.y] = unit;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The bounds come from the array, so a call before InitializeGrid throws on the null GridData.
    /// </summary>
    private bool CheckMainGridRange(LHPoint2D pos)
    {
        if (pos.x < 0 || GridData.GetLength(0) <= pos.x || pos.y < 0 || GridData.GetLength(1) <= pos.y)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shifts every unit one column toward larger x, scanning from the far edge so that each
    /// destination is read before it is overwritten. With width 3, the unit at x = 2 is removed, x
    /// = 1 moves to 2, x = 0 moves to 1, and x = 0 is left empty.
    /// </summary>
    public void ShiftAllUnitToRight()
    {
        for (Int32 y = GridData.GetLength(1) - 1; y >= 0; y--)
        {
            for (Int32 x = GridData.GetLength(0) - 1; x > 0; x--)
            {
                // After the first step of a row, this cell was emptied by the previous iteration,
                // so only the edge cell's unit is removed. The forced SetGrid that follows updates
                // PosInGrid and the transform.
                if (GridData[x, y])
                    PickingPlane.m_UnitManager.RemoveUnit(GridData[x, y]);
                SetGrid(new LHPoint2D(x, y), GridData[x - 1, y], true);
                GridData[x - 1, y] = null;
            }
        }
    }

    /// <summary>
    /// Same pattern along y: the row at the largest y is removed and the row at y = 0 ends up
    /// empty.
    /// </summary>
    public void ShiftAllUnitToUp()
    {
        for (Int32 y = GridData.GetLength(1) - 1; y > 0; y--)
        {
            for (Int32 x = GridData.GetLength(0) - 1; x >= 0; x--)
            {
                if (GridData[x, y])
                    PickingPlane.m_UnitManager.RemoveUnit(GridData[x, y]);
                SetGrid(new LHPoint2D(x, y), GridData[x, y - 1], true);
                GridData[x, y - 1] = null;
            }
        }
    }

    /// <summary>
    /// Scans upward from x = 0, so the column at x = 0 is removed and the column at the largest x
    /// ends up empty.
    /// </summary>
    public void ShiftAllUnitToLeft()
    {
        for (Int32 y = 0; y <= GridData.GetLength(1) - 1; y++)
        {
            for (Int32 x = 0; x < GridData.GetLength(0) - 1; x++)
            {
                if (GridData[x, y])
                    PickingPlane.m_UnitManager.RemoveUnit(GridData[x, y]);
                SetGrid(new LHPoint2D(x, y), GridData[x + 1, y], true);
                GridData[x + 1, y] = null;
            }
        }
    }

    /// <summary>
    /// The row at y = 0 is removed and the row at the largest y ends up empty.
    /// </summary>
    public void ShiftAllUnitToDown()
    {
        for (Int32 y = 0; y < GridData.GetLength(1) - 1; y++)
        {
            for (Int32 x = 0; x <= GridData.GetLength(0) - 1; x++)
            {
                if (GridData[x, y])
                    PickingPlane.m_UnitManager.RemoveUnit(GridData[x, y]);
                SetGrid(new LHPoint2D(x, y), GridData[x, y + 1], true);
                GridData[x, y + 1] = null;
            }
        }
    }

    public void ConvertColors()
    {
        for (Int32 y = 0; y < GridData.GetLength(1); y++)
        {
            for (Int32 x = 0; x < GridData.GetLength(0); x++)
            {
                if (GridData[x, y] != null)
                {
                    GridData[x, y].UnitInfo.UnitColor = ConvertColor_OldToNew((int)GridData[x, y].UnitInfo.UnitColor);
                }
            }
        }
    }

    /// <summary>
    /// Maps old integer color codes to eUnitColor; for example, 5 becomes Yellow. Codes 1, 10, 11
    /// and any unlisted value log an error and become None.
    /// </summary>
    private eUnitColor ConvertColor_OldToNew(int oldColorNumber)
    {
        switch (oldColorNumber)
        {
            case 0:
                return eUnitColor.None;
            case 1:
                Debug.LogError("Wrong color\n");
                return eUnitColor.None;  // Wrong
            case 2:
                return eUnitColor.Red;
            case 3:
                return eUnitColor.Green;
            case 4:
                return eUnitColor.Blue;
            case 5:
                return eUnitColor.Yellow;
            case 6:
                return eUnitColor.Emerald;
            case 7:
                return eUnitColor.Magenta;
            case 8:
                return eUnitColor.Lime;
            case 9:
                return eUnitColor.Orange;
            case 10:
                Debug.LogError("Wrong color\n");
                return eUnitColor.None;  // Wrong
            case 11:
                Debug.LogError("Wrong color\n");
                return eUnitColor.None;  // Wrong
            case 12:
                return eUnitColor.Transparent;
            default:
                Debug.LogError("Wrong color\n" + oldColorNumber);
                return eUnitColor.None;  // Wrong
        }
    }

    /// <summary>
    /// The neighbour checks are true when the adjacent cell holds a unit whose type isn't None. A
    /// cell outside the grid counts as empty.
    /// </summary>
    private bool Check_Right(LHPoint2D nowPos)
    {
        return CheckUnit(new LHPoint2D(nowPos.x + 1, nowPos.y));
    }

    private bool Check_Left(LHPoint2D nowPos)
    {
        return CheckUnit(new LHPoint2D(nowPos.x - 1, nowPos.y));
    }

    private bool Check_Top(LHPoint2D nowPos)
    {
        return CheckUnit(new LHPoint2D(nowPos.x, nowPos.y + 1));
    }

    private bool Check_Bottom(LHPoint2D nowPos)
    {
        return CheckUnit(new LHPoint2D(nowPos.x, nowPos.y - 1));
    }

	private bool CheckUnit(LHPoint2D pos)
	{
		eUnitType unitType = GetUnitType (pos);

		return (unitType != eUnitType.None);
	}

    public LHUnit GetUnit(LHPoint2D pos)
    {
        if (!CheckMainGridRange(pos))
            return null;

        return GridData[pos.x, pos.y];
    }

	public eUnitType GetUnitType(LHPoint2D pos)
	{
		LHUnit unit = GetUnit (pos);

        if (unit == null)
            return eUnitType.None;

		return unit.UnitInfo.UnitType;
	}

    public eUnitColor GetUnitColor(LHPoint2D pos)
    {
        LHUnit unit = GetUnit(pos);

        if (unit == null)
        {
            return eUnitColor.None;
        }

        return unit.UnitInfo.UnitColor;
    }
    #endregion

    #region GridAssist

    /// <summary>
    /// Spawns the marker from the GridPanel prefab in Resources at cell (0, 0). It is parented
    /// under Anchor_GridMarker when that is set, otherwise under this grid.
    /// </summary>
    public void Initialize_Cursor()
	{
		GameObject prefabGridPanel = UnityEngine.Object.Instantiate (Resources.Load ("PreFab/GridPanel")) as GameObject;
        if (prefabGridPanel)
		{      
            GridMarker = prefabGridPanel.GetComponent<LHGridPanel>();
            GridMarker.x = 0;
            GridMarker.y = 0;

			if (Anchor_GridMarker)
				prefabGridPanel.transform.parent = Anchor_GridMarker.transform;
			else
				prefabGridPanel.transform.parent = transform;
        }
	}

	/// <summary>
	/// Moves the marker over a cell centre: pos (2, 3) with TileOffset 0.5 gives local (2.5, 0.31,
	/// 3.5). Returns false when there is no marker, or when the cell is out of range, in which case
	/// it also logs.
	/// </summary>
	public bool SetMainMarker(LHPoint2D pos)
    {
		if (GridMarker == null)
			return false;

        if (pos.x < 0 || GridData.GetLength(0) <= pos.x || pos.y < 0 || GridData.GetLength(1) <= pos.y)
        {
            Debug.LogError("Range out x / y : " + pos.x + "/" + pos.y);
            return false;
        }
        GridMarker.transform.localPosition = new Vector3(pos.x + TileOffset, 0.31f, pos.y + TileOffset);
		return true;
	}
    #endregion

    public void TogglePickingPlaneShow()
    {
        IsPickingPlaneShow = !IsPickingPlaneShow;

        ShowPickingPlane(IsPickingPlaneShow);
    }

    /// <summary>
    /// Keeps IsPickingPlaneShow in step so that a later toggle flips from the current state.
    /// </summary>
    public void ShowPickingPlane(bool flag)
    {
        PickingPlane.GetComponent<Renderer>().enabled = flag;

        ShowGridMarkers(flag);
        IsPickingPlaneShow = flag;
    }

    private void ShowGridMarkers(bool flag)
    {
        if (GridMarker)
        {
            GridMarker.gameObject.SetActive(flag);
        }
    }

    // ========================================




    public void SwapUnit(LHUnit FirstUnit, LHUnit SecondUnit)
    {
        // Both positions are saved first, because placing a unit rewrites its PosInGrid. Both
        // cells are force-cleared first so that the non-forced writes find them empty; without
        // that, the occupied cells would reject them.
        if (FirstUnit == null || SecondUnit == null)
            return;

        LHPoint2D firstUnitPos = FirstUnit.PosInGrid;
        LHPoint2D secondUnitPos = SecondUnit.PosInGrid;
    
        SetGrid(FirstUnit.PosInGrid, null, true);
        SetGrid(SecondUnit.PosInGrid, null, true);

        SetGrid(firstUnitPos, SecondUnit, false);
        SetGrid(secondUnitPos, FirstUnit, false);


        FirstUnit.transform.localPosition = PickingPlane.GetUnitPosInGridPos(FirstUnit.PosInGrid);
        SecondUnit.transform.localPosition = PickingPlane.GetUnitPosInGridPos(SecondUnit.PosInGrid);

		CheckAllUnitComplete ();
    }

	/// <summary>
	/// Starts from complete and clears it for any checkable unit whose CheckState fails. With no
	/// checkable unit, or an empty grid, both flags end false.
	/// </summary>
	public void CheckAllUnitComplete()
	{
		IsColorableExist = false;
		IsCompleteAllUnits = true;

		for (Int32 y = 0; y < GridData.GetLength(1); y++)
		{
			for (Int32 x = 0; x < GridData.GetLength(0); x++)
			{
				LHUnit curUnit = GridData[x, y];

				if (curUnit && (curUnit.IsCheckable() == true))
				{
					IsColorableExist = true;
					
					if (curUnit.CheckState(this) == false)
					{
						IsCompleteAllUnits = false;
					}
				}
			}
		}

		if (IsColorableExist == false)
		{
			IsCompleteAllUnits = false;
		}
	}

	/// <summary>
	/// Rebuilds blend data in three passes. Every unit's blocked info is written before the first
	/// SetBlendingInfo call, and color ray units set up their rays only after both passes.
	/// </summary>
	public void WriteToBlendingSystem()
	{
		BlendingSystem.Reset ();

		for (Int32 y = 0; y < GridData.GetLength(1); y++)
		{
			for (Int32 x = 0; x < GridData.GetLength(0); x++)
			{
				LHUnit curUnit = GridData[x, y];
				
				if (curUnit)
				{
					BlendingSystem.SetBlockedInfo (new LHPoint2D (x, y), curUnit);
				}
			}
		}

		for (Int32 y = 0; y < GridData.GetLength(1); y++)
		{
			for (Int32 x = 0; x < GridData.GetLength(0); x++)
			{
				LHUnit curUnit = GridData[x, y];
				
				if (curUnit)
				{
					BlendingSystem.SetBlendingInfo (new LHPoint2D (x, y), curUnit);
				}
			}
		}

		// 컬러 레이 처리
		for (Int32 y = 0; y < GridData.GetLength(1); y++)
		{
			for (Int32 x = 0; x < GridData.GetLength(0); x++)
			{
				LHUnit curUnit = GridData[x, y];

				if (curUnit)
				{
					LHUnitColorRay colorRay = curUnit as LHUnitColorRay;

					if (colorRay)
					{
						colorRay.SetUpRays();
					}
				}
			}
		}
    }

    /// <summary>
    /// The in-game input turns ghosts on while a first unit is held and off again in Unselect.
    /// </summary>
    public void ShowDisableBlocks(bool flag)
    {
        for (Int32 y = 0; y < GridData.GetLength(1); y++)
        {
            for (Int32 x = 0; x < GridData.GetLength(0); x++)
            {
                if (GridData[x, y])
                {
                    GridData[x, y].ShowGhost(flag);
                }
            }
        }
    }
}
