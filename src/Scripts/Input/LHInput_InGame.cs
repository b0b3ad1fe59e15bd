/*
 * Handles in-game picking as a two-step selection, one step per release. The first pick holds a
 * switchable unit, or rotates a rotatable one in place, and a second pick of another switchable
 * unit swaps the two. The swap runs through the first unit's SwapAnimation, whose callback moves
 * the units in LHGridPreFab, rebuilds blending, rechecks completion and lifts the input block.
 * SelectMode and FirstSelectedUnit carry the state between releases, and Unselect returns to
 * StandBy.
 */
using UnityEngine;
using System.Collections;

public class LHInput_InGame : MonoBehaviour
{
	private const float m_RayDistance = 1000f;
	
    private Vector3 LeftRayOri = Vector3.zero;
    private Vector3 LeftRayDest = Vector3.zero;

    private Ray LeftClickRay;
    private RaycastHit LeftClickHit;

	public enum eInGameSelectMode
    {
        StandBy,//아무것도 선택하지 않은 상태
        FirstSelected,//유저가 첫번째 카드를 선택한 상태
    };
    
    private eInGameSelectMode SelectMode = eInGameSelectMode.StandBy;
    private LHUnit PickedUnit = null;


    private LHUnit FirstSelectedUnit = null;
    private LHUnit SecondSelectedUnit = null;

    public LHGridPreFab GridPreFab = null;
    
	private Vector3 TouchPoint = Vector3.zero;

    // ================================
    
    public LHUserInput UserInput { private get; set; }

    // ================================

    void Start()
    {
    }

    void Update()
    {
    }

    public void Reset()
    {
        FirstSelectedUnit = null;
        SecondSelectedUnit = null;

        Unselect();

        SelectMode = eInGameSelectMode.StandBy;
    }
    
    public void Check_UnitPicking()
    {
		// Acts only on the release frame. PickedUnit is cleared first because Check_Select leaves
		// it unchanged on a miss.
		if (Input.GetMouseButtonUp(0)) 
		{ 
			PickedUnit = null;

            // The && short-circuit means IsDisable is called only on a unit that was actually hit.
            if (SelectMode == eInGameSelectMode.StandBy)
            {         
                //첫번째 플레이어가 카드를 고르는 시점
				if (Check_Select (ref PickedUnit) && !PickedUnit.IsDisable()) 
				{
                    // Switch 가능한 유닛만 픽다운을 한다.
                    if (PickedUnit.CanSwitch())
                    {
                        FirstSelectedUnit = PickedUnit;

                        SelectMode = eInGameSelectMode.FirstSelected;
					    FirstSelectedUnit.SetSelected(true);

                        GridPreFab.ShowDisableBlocks(true);

                        LHUnitySoundPlayer.Instance.PlayPickUp();
                    }
                    else if (PickedUnit.CanRotate())
                    {
                        // A unit that can't switch but can rotate turns at once and never enters
                        // FirstSelected. A unit that can do neither leaves the state unchanged.
                        PickedUnit.RotateToNextDirection();

                        LHUnitySoundPlayer.Instance.PlayRotation(PickedUnit.UnitInfo.UnitType, PickedUnit.UnitInfo.UnitDirection);
                    }
				}
				else 
				{
					// A miss or a disabled unit clears any selection and cancels the in-game menu.
					Unselect ();

                    LHUIInGame.Instance.OnClickMenuCancel();

                    LHUnitySoundPlayer.Instance.PlayMenuClick();
                }
            }
			else if (SelectMode == eInGameSelectMode.FirstSelected) 
            { 
                //두번째 카드를 고르는 시점
                if (Check_Select(ref PickedUnit))
                {
                    //  같은 radformunit을 또 선택하는지 예외처리
                    if (PickedUnit != FirstSelectedUnit)
                    {
                        if (PickedUnit.CanSwitch())
                        {
                            // 이 시점부터는 인풋블록

                            SecondSelectedUnit = PickedUnit;

                            // The block lasts until Block(false) at the end of the callback, after
                            // the grid cells have been swapped.
                            UserInput.Block(true);

                            FirstSelectedUnit.SwapAnimation(SecondSelectedUnit, delegate() 
                            {
                                GridPreFab.SwapUnit(FirstSelectedUnit, SecondSelectedUnit);

                                Unselect();

                                GridPreFab.WriteToBlendingSystem();
                                GridPreFab.CheckAllUnitComplete();

                                UserInput.Block(false);
                            });

                            LHUnitySoundPlayer.Instance.PlaySetDown();

                            // 성공
                        }
                        else
                        {
                            Unselect();

                            LHUnitySoundPlayer.Instance.PlayCantMove();
                            // 두번째로 선택된 유닛을 움직일 수 없다면, 실패
                        }
                    }
                    else
                    {
                        Unselect();

                        LHUnitySoundPlayer.Instance.PlayCantMove();
                        // 같은 유닛을 또 선택한 경우
                    }
                }
                else
                {
                    Unselect();

                    LHUnitySoundPlayer.Instance.PlayCantMove();
                    // 레이캐스트에 맞지 않는다면, 실패
                }
            }

            // Runs on every release, including the one that starts a swap. That run sees the grid
            // before the swap, and the callback repeats both calls afterwards.
            GridPreFab.WriteToBlendingSystem();
            GridPreFab.CheckAllUnitComplete();
        }
    }

    private void UpdateDebugRay()
    {
        // Draws the ray from the last Check_Select call: red up to the hit point, and green over
        // the full 1000-unit length.
        Debug.DrawLine(LeftRayOri, LeftClickHit.point, new Color(1, 0, 0, 1));

        Debug.DrawLine(LeftRayOri, LeftRayDest, new Color(0, 1, 0, 1));
    }

    /// <summary>
    /// Uses the first touch if there is one, otherwise the mouse, and casts only against the
    /// InGameSelection layer. It sets selectedUnit and returns true only for a hit carrying an
    /// LHUnit whose IsSelectable is true.
    /// </summary>
    private bool Check_Select(ref LHUnit selectedUnit)
    {
		if (Input.touchCount == 0) 
		{
            TouchPoint = Input.mousePosition;
		}
		else 
		{
            TouchPoint = Input.GetTouch(0).position;
        }

		LeftClickRay = Camera.main.ScreenPointToRay(TouchPoint);

        LeftRayOri = LeftClickRay.origin;
        LeftRayDest = LeftRayOri + (LeftClickRay.direction * m_RayDistance);

        int selectionLayer = 1 << LayerMask.NameToLayer("InGameSelection");

		if (Physics.Raycast(LeftClickRay, out LeftClickHit, m_RayDistance, selectionLayer)) 
        {
            GameObject hitObject = LeftClickHit.transform.gameObject;

            Debug.Log("Hit Object : " + hitObject.name);
			LHUnit selectUnit = hitObject.GetComponent<LHUnit> ();
			if (selectUnit)
            {
                if (selectUnit.IsSelectable() == false)
                    return false;

                Debug.Log("SelectedUnit : " + selectUnit.name + "\nUniqueIndex : " + selectUnit.UniqueIndex);

				selectedUnit = selectUnit;
				return true;
			}
        }

        // 유닛이 감지되지 않은 경우라면, 그냥 리턴한다.


        return false;
    }

	/// <summary>
	/// Clears the highlight and the ghosts but leaves FirstSelectedUnit set; the next first pick
	/// overwrites it.
	/// </summary>
	private void Unselect()
	{
        if (FirstSelectedUnit)
            FirstSelectedUnit.SetSelected(false);

        GridPreFab.ShowDisableBlocks(false);

        SelectMode = eInGameSelectMode.StandBy;
    }
	
    private IEnumerator SwapAnimation(System.Action Callback)
    {
        yield return null;
    }
}
