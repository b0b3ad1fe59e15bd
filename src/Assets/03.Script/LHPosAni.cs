/*
 * Moves the object in local space by blending between where it stood and a destination.
 * PosBlendRatio is never changed in this class, so something outside must drive it. StartMove puts
 * the state in Moving, OnMoveComplete puts it in Complete, and StandBy resets it. The position is
 * written each fixed step only while the state is Moving.
 */
using UnityEngine;

public class LHPosAni : MonoBehaviour
{
#region Internal State
	public enum eMovingState { StandBy, Moving, Complete }
	private eMovingState MovingState;
#endregion


#region Information
	public Vector3 OriginalPos;
	public Vector3 DestPos;
	public Vector3 MoveVec;
	public float PosBlendRatio;
#endregion


#region Internal Function
	public void StandBy()
	{
		MovingState = eMovingState.StandBy;
	}
#endregion


#region 
	public void StartMove(Vector3 destPos)
	{
		OriginalPos = transform.localPosition;
		DestPos = destPos;
		// The offset is stored once, so later changes to DestPos have no effect on the current
		// move.
		MoveVec = DestPos - OriginalPos;

		MovingState = eMovingState.Moving;
	}
#endregion


#region Callback Function
	void FixedUpdate()
	{
		if (MovingState == eMovingState.Moving)
		{
			// For example, origin (0,0,0), destination (2,0,0) and ratio 0.5 give (1,0,0); a ratio
			// above 1 overshoots.
			transform.localPosition = OriginalPos + MoveVec * PosBlendRatio;
		}
	}
	public void OnMoveComplete()
	{
		MovingState = eMovingState.Complete;
	}
#endregion


#region Information
	public bool IsMoveComplete()
	{
		return (MovingState == eMovingState.Complete);
	}
#endregion
}
