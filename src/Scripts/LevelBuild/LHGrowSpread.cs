/*
 * A unit that grows either horizontally or vertically. MakeUnitOutfit picks the axis from the
 * first ray slot, shows the matching arrow, and then drives the Animator's Grow bools from the
 * unit's facing. RotateToNextDirection steps the facing and rebuilds the outfit, so the arrows and
 * the animation follow each turn. Awake must run before any outfit call, because SetGrowState uses
 * the Animator that Awake caches.
 */
using UnityEngine;

public class LHGrowSpread : LHUnit
{
	public GameObject ObjectForColor;
	public GameObject ObjectForColor_Button;

	/// <summary>
	/// Taken from this GameObject in Awake; SetGrowState writes to it on every outfit rebuild, so
	/// an Animator component must be present.
	/// </summary>
	Animator			AnimatorForGrow;

	public enum eGrowDirection
	{
		Horizontal		= 0,
		Vertical		= 1,
		All				= 2
	}

	/// <summary>
	/// MakeUnitOutfit only ever assigns Horizontal or Vertical here, and SetGrowState reads the
	/// value to choose between the Grow and GrowV bool sets.
	/// </summary>
	public eGrowDirection		GrowDirection = eGrowDirection.Horizontal;

	public GameObject TopBottomArrow;
	public GameObject LeftRightArrow;

	protected override void Awake()
	{
		base.Awake();
		AnimatorForGrow = GetComponent<Animator>();
	}

	public override void SetMaterial()
	{
		if( ObjectForColor )
		{
			ObjectForColor.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
			ObjectForColor_Button.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
		}
	}

	public override void RotateToNextDirection()
	{
		// Steps to the next enum value, and reaching End wraps back to Left, so repeated calls
		// cycle through the values declared between them. Unlike the base version, this override
		// then rebuilds the outfit so the animator state follows the new facing.
		UnitInfo.UnitDirection++;

		if( UnitInfo.UnitDirection == eUnitDirection.End )
		{
			UnitInfo.UnitDirection = eUnitDirection.Left;
		}

		MakeUnitOutfit();
	}

	public override void MakeUnitOutfit()
	{
		base.MakeUnitOutfit();

		// Only slot 0 is consulted: any value other than None there selects vertical growth,
		// whatever the other three slots hold. The editor's first ray check box writes Top into
		// this slot.
		if( UnitInfo.RayDirs[0] != eUnitDirection.None )	// Vertical
		{
			GrowDirection = eGrowDirection.Vertical;
			TopBottomArrow.SetActive( true );
			LeftRightArrow.SetActive( false );
		}
		else		// Horizontal
		{
			GrowDirection = eGrowDirection.Horizontal;
			TopBottomArrow.SetActive( false );
			LeftRightArrow.SetActive( true );

		}

		// Runs after GrowDirection is set, because the Top, Right and Bottom cases branch on it.
		SetGrowState();
	}

	/// <summary>
	/// Maps the facing to one active animator bool. Left always sets Grow1 in both modes. Top,
	/// Right and Bottom set Grow2, Grow3 and Grow4 in horizontal mode, or GrowV2, GrowV3 and GrowV4
	/// in vertical mode. For example, vertical mode facing Right ends with GrowV3 true and Grow1 to
	/// Grow4 false.
	/// </summary>
	void SetGrowState()
	{
		switch( UnitInfo.UnitDirection )
		{
		case eUnitDirection.Left:
			AnimatorForGrow.SetBool ( "Grow1", true );
			AnimatorForGrow.SetBool ( "Grow2", false );
			AnimatorForGrow.SetBool ( "Grow3", false );
			AnimatorForGrow.SetBool ( "Grow4", false );
			AnimatorForGrow.SetBool ( "GrowV2", false );
			AnimatorForGrow.SetBool ( "GrowV3", false );
			AnimatorForGrow.SetBool ( "GrowV4", false );
			break;

		case eUnitDirection.Top:
			if( GrowDirection == eGrowDirection.Horizontal )
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", true );
				AnimatorForGrow.SetBool ( "Grow3", false );
				AnimatorForGrow.SetBool ( "Grow4", false );
			}
			else
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", false );
				AnimatorForGrow.SetBool ( "Grow3", false );
				AnimatorForGrow.SetBool ( "Grow4", false );
				AnimatorForGrow.SetBool ( "GrowV2", true );
				AnimatorForGrow.SetBool ( "GrowV3", false );
				AnimatorForGrow.SetBool ( "GrowV4", false );
			}
			break;


		case eUnitDirection.Right:
			if( GrowDirection == eGrowDirection.Horizontal )
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", false );
				AnimatorForGrow.SetBool ( "Grow3", true );
				AnimatorForGrow.SetBool ( "Grow4", false );
			}
			else
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", false );
				AnimatorForGrow.SetBool ( "Grow3", false );
				AnimatorForGrow.SetBool ( "Grow4", false );
				AnimatorForGrow.SetBool ( "GrowV2", false );
				AnimatorForGrow.SetBool ( "GrowV3", true );
				AnimatorForGrow.SetBool ( "GrowV4", false );
			}
			break;


		case eUnitDirection.Bottom:
			if( GrowDirection == eGrowDirection.Horizontal )
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", false );
				AnimatorForGrow.SetBool ( "Grow3", false );
				AnimatorForGrow.SetBool ( "Grow4", true );
			}
			else
			{
				AnimatorForGrow.SetBool ( "Grow1", false );
				AnimatorForGrow.SetBool ( "Grow2", false );
				AnimatorForGrow.SetBool ( "Grow3", false );
				AnimatorForGrow.SetBool ( "Grow4", false );
				AnimatorForGrow.SetBool ( "GrowV2", false );
				AnimatorForGrow.SetBool ( "GrowV3", false );
				AnimatorForGrow.SetBool ( "GrowV4", true );
			}


			break;

		// Any other facing, such as None, leaves every bool as it was.
		default :
			break;
		}
	}
}
