/*
 * Forwards selection and swap actions to the Animator as triggers, and movement to the LHPosAni
 * component. Swap starts the position move and sets the Swap trigger together. Awake fetches both
 * components from the same object, so calls fail without them.
 */
using UnityEngine;

public class LHUnitAnimator : MonoBehaviour
{
#region compo
	private Animator UnitAnimator;
	private LHPosAni PosAni;
#endregion


#region Callback Function
	void Awake()
	{
		UnitAnimator = GetComponent<Animator>();
		PosAni = GetComponent<LHPosAni>();
	}
	void Update ()
	{
		
	}
#endregion


#region External Action Function
	public void SelectAndHover()
	{
		UnitAnimator.SetTrigger("Select");
	}
	public void DeselectAndIdle()
	{
		UnitAnimator.SetTrigger("Unselect");
	}
	public void Swap(Vector3 destPos)
	{
		PosAni.StartMove(destPos);
		UnitAnimator.SetTrigger("Swap");
	}
	/// <summary>
	/// Only marks the position move complete; the animator is not touched.
	/// </summary>
	public void OnMoveComplete()
	{
		PosAni.OnMoveComplete();
	}
	public void OnSwapComplete()
	{
		UnitAnimator.SetTrigger("SwapCancel");
	}
#endregion


#region Information
	public bool IsMovingComplete()
	{
		return PosAni.IsMoveComplete();
	}
	public void ReturnStandBy()
	{
		PosAni.StandBy();
	}
#endregion
}
