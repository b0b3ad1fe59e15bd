/*
 * Places units in editor mode: while the left button is held, it ray-casts onto the picking plane,
 * places units built from NowCreateUnitInfo, and rebuilds the grid's blending. Releasing the
 * button adds the state to the top UI's history. The unit chosen in the palette and the per-type
 * directions set by the user live in static fields that all instances share.
 */
using UnityEngine;
using System.Collections.Generic;

public class LHInput_Create : MonoBehaviour
{
	private const float m_RayDistance = 1000f;
	
	private Vector3 m_LeftRayOri = Vector3.zero;
	private Vector3 m_LeftRayDest = Vector3.zero;
	
	private Ray m_LeftClickRay;
	private RaycastHit m_LeftClickHit;
	
	
	
	// ===================================
	
	public GameObject m_mouseCursorIn3D;
	
	// ===================================
	
	public LHTopUI m_TopUI = null;
	
	public int m_SizeX = 1;
	public int m_SizeY = 1;

	public static LHUnit.LHUnitInfo NowCreateUnitInfo = new LHUnit.LHUnitInfo();

    // 사용자가 각 타입의 방향을 변경할떄, 저장한다.
    public static Dictionary<eUnitType, eUnitDirection> m_UnitDirectionSaved = new Dictionary<eUnitType, eUnitDirection>();

    // ================================

    public LHUserInput UserInput { private get; set; }

    public LHUIUnitSelect m_UnitSelectUI { private get; set; }

	// ================================

    void Awake()
    {
        // Seeds None for each type from None up to the value 12. SelectUnit's dictionary lookup
        // throws for a type that was never seeded or set.
        for (eUnitType type = eUnitType.None; (int)type < 12; type++)
        {
            m_UnitDirectionSaved[type] = eUnitDirection.None;
        }

        NowCreateUnitInfo.UnitType = eUnitType.ColorSpread;
        NowCreateUnitInfo.UnitDirection = eUnitDirection.None;
    }

    public void CheckLeftClick()
    {
        // Runs on every call while the button is held, so dragging places a unit in each cell it
        // crosses; occupied cells are replaced.
        if (Input.GetMouseButton(0))
        {
            m_TopUI.OnSubmitCreateSize();

            m_LeftClickRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            m_LeftRayOri = m_LeftClickRay.origin;
            m_LeftRayDest = m_LeftRayOri + (m_LeftClickRay.direction * m_RayDistance);

            int pickingLayer = 1 << LayerMask.NameToLayer("PickingPlane");

			if (Physics.Raycast(m_LeftClickRay, out m_LeftClickHit, m_RayDistance, pickingLayer))
            {
                GameObject hitObject = m_LeftClickHit.transform.gameObject;

                LHPickingPlane tileManager = hitObject.GetComponent<LHPickingPlane>();

                if (tileManager)
                {
                    // Any size other than 1 x 1 takes the block overload.
                    if (m_SizeX != 1 || m_SizeY != 1)
                        tileManager.CreateUnit_Editor(m_LeftClickHit.point, NowCreateUnitInfo, m_SizeX, m_SizeY);
                    else
					    tileManager.CreateUnit_Editor(m_LeftClickHit.point, NowCreateUnitInfo);

					if (m_UnitSelectUI)
					{
						m_UnitSelectUI.CloseColorPickWindow ();
						m_UnitSelectUI.CloseAllVariations ();
					}

					tileManager.GridPreFab.WriteToBlendingSystem();
                }
            }
        }
		if (Input.GetMouseButtonUp (0)) 
		{
			m_TopUI.AddStatusToHistory();
		}
    }

	// ========================

    public void SelectUnit(LHUnit.LHUnitInfo unitInfo)
    {
        // A direction saved through SetDirection overrides the one in unitInfo; None counts as not
        // saved.
        NowCreateUnitInfo.UnitType = unitInfo.UnitType;
        NowCreateUnitInfo.IsMovable = unitInfo.IsMovable;
        NowCreateUnitInfo.IsRotatable = unitInfo.IsRotatable;

        // 사용자가 각 타입의 방향을 변경한 적이 있는지 체크
        if (m_UnitDirectionSaved[NowCreateUnitInfo.UnitType] != eUnitDirection.None)
        {
            NowCreateUnitInfo.UnitDirection = m_UnitDirectionSaved[NowCreateUnitInfo.UnitType];
        }
        else
        {
            NowCreateUnitInfo.UnitDirection = unitInfo.UnitDirection;
        }

        UserInput.SetInputMode(eInputMode.eCreateUnit);
    }

    /// <summary>
    /// Storing None makes SelectUnit fall back to the palette's direction.
    /// </summary>
    public void SetDirection(eUnitType type, eUnitDirection direction)
    {
        m_UnitDirectionSaved[type] = direction;
    }
    
}
