/*
 * Converts world positions picked on the plane into grid cells and back, and creates units in
 * those cells through the unit manager. InitializePickingPlane must run before any conversion,
 * because it copies the cell size and tile offset from the grid. Awake caches the origin that
 * picks are measured from.
 */
using UnityEngine;
using System;

public class LHPickingPlane : MonoBehaviour
{
	private float YOffset;

    private float TileOffset;

    public GameObject OriginObject;
    private Vector3 OriginPos = Vector3.zero;

    public LHUnitManager m_UnitManager;

    public LHGridPreFab GridPreFab{ get; set; }
	
	private float GridUnitWorldSize = 1.0f;

	//===========================================

	void Awake()
	{
		if (OriginObject)
		    OriginPos = OriginObject.transform.position;
        else
	        Debug.LogError("OriginPos must be exist!\n");
    }

    public void InitializePickingPlane(LHGridPreFab gridPrefab)
    {
        GridPreFab = gridPrefab;

        GridUnitWorldSize = GridPreFab.GridUnitWorldSize;
        TileOffset = GridPreFab.TileOffset;
    }

	/// <summary>
	/// Centres the plane over the grid and tiles its texture once per cell: size 8 gives position
	/// (4, YOffset, 4), scale (0.8, 1, 0.8) and texture scale (8, 8).
	/// </summary>
	public void ResetPosAndScale(int size)
	{
		Vector3 pos = new Vector3(size / 2.0f, YOffset, size / 2.0f);
        Vector3 scale = new Vector3(size * 0.1f, 1, size * 0.1f);

		transform.localPosition = pos;
		transform.localScale = scale;
  
        gameObject.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(size, size));
	}

    /// <summary>
    /// Subtracts the origin, divides by the cell size and truncates toward zero. With the origin at
    /// zero and size 1, a pick at (2.7, 0, 3.2) gives cell (2, 3). The result is not range-checked.
    /// </summary>
    private LHPoint2D GetMainGridPos(Vector3 pickedPosWorld)
    {
        LHPoint2D retPos = new LHPoint2D();

        Vector3 gridPos = pickedPosWorld - OriginPos;

        retPos.x = (int)(gridPos.x / GridUnitWorldSize);
        retPos.y = (int)(gridPos.z / GridUnitWorldSize);

        return retPos;
    }

    public LHPoint2D SetMainDebugPanel(Vector3 pickedPosWorld)
    {
        LHPoint2D pos = GetMainGridPos(pickedPosWorld);

        GridPreFab.SetMainMarker(pos);

        return pos;
    }

    // Transform Grid Pos to world Local Pos
    public Vector3 GetUnitPosInGridPos(LHPoint2D pos)
    {
        // With size 1 and offset 0.5, cell (2, 3) maps to local (2.5, 0, 3.5), the cell centre.
        Vector3 retPos = Vector3.zero;

        retPos.x = (pos.x) * GridUnitWorldSize + TileOffset;
        retPos.y = 0;
        retPos.z = (pos.y) * GridUnitWorldSize + TileOffset;

        return retPos;
    }

    public void CreateUnit_Editor(Vector3 pickedPosWorld, LHUnit.LHUnitInfo unitInfo)
    {
        LHPoint2D pos = GetMainGridPos(pickedPosWorld);

        CreateUnit_Internal(pos, unitInfo);
    }

    /// <summary>
    /// Fills a sizeX by sizeY block that grows toward larger x and y. A cell past the edge creates
    /// a unit that SetUnitToGrid rejects, which is then logged and removed.
    /// </summary>
    public void CreateUnit_Editor(Vector3 pickedPosWorld, LHUnit.LHUnitInfo unitInfo, int sizeX, int sizeY)
    {
        LHPoint2D pos = GetMainGridPos(pickedPosWorld);

        for (int y = 0; y < sizeY; y++)
        {
            for (int x = 0; x < sizeX; x++)
            {
                CreateUnit_Internal(new LHPoint2D(pos.x + x, pos.y + y), unitInfo);
            }
        }
    }

    private void CreateUnit_Internal(LHPoint2D _posInGrid, LHUnit.LHUnitInfo unitInfo)
    {
        CreateUnit_MainGrid_Force(_posInGrid, unitInfo, true);
    }
	
	public void CreateUnit_GridPos(LHPoint2D posInGrid, LHUnit.LHUnitInfo unitInfo)
	{
		CreateUnitToGrid(posInGrid, unitInfo);
	}

	/// <summary>
	/// Returns null when the cell is occupied. Otherwise the new unit is parented and positioned
	/// before it is registered with the grid.
	/// </summary>
	private LHUnit CreateUnitToGrid(LHPoint2D posInGrid, LHUnit.LHUnitInfo unitInfo)
	{
		LHUnit unitInGrid = GridPreFab.GetMainGridData(posInGrid);

		if (unitInGrid == null)
		{
			LHUnit newUnit = m_UnitManager.CreateUnit_ByType(unitInfo);

            newUnit.transform.parent = GridPreFab.transform;
			newUnit.transform.localPosition = GetUnitPosInGridPos(posInGrid);

			bool _isSetted = GridPreFab.SetUnitToGrid(posInGrid, newUnit);
			if (_isSetted == false)
			{
				Debug.LogError("_isSetted == false\n");
				m_UnitManager.RemoveUnit(newUnit);
				return null;
			}

			return newUnit;
		}

		return null;
    }

    /// <summary>
    /// With isForce, the occupant is removed through the unit manager before the new unit is
    /// created.
    /// </summary>
    private LHUnit CreateUnit_MainGrid_Force(LHPoint2D posInGrid, LHUnit.LHUnitInfo unitInfo, bool isForce)
    {
        LHUnit unitInGrid = GridPreFab.GetMainGridData(posInGrid);

        if (unitInGrid == null)
        {
            return CreateUnitToGrid(posInGrid, unitInfo);
        }
        else
        {
            if (isForce == false)
                return null;

            m_UnitManager.RemoveUnit(unitInGrid);

            return CreateUnitToGrid(posInGrid, unitInfo);
        }
    }
}
