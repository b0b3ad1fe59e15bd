/*
 * A unit whose rotate action cycles its color Red, Green, Blue, Yellow and back to Red instead of
 * turning it. Each change re-applies the colored material and fires the Animator's Activate
 * trigger.
 */
using UnityEngine;

public class LHUnitColorChange : LHUnit
{
	public GameObject ObjectForColor;
	public GameObject ColorChangeRotate;

	public Animator			AnimatorForFlip;

	protected override void Awake()
	{
		base.Awake();
		// Overwrites any inspector value with this object's Animator.
		AnimatorForFlip = GetComponent<Animator>();
	}

	public override void SetMaterial()
	{
		if( ObjectForColor )
		{
			ObjectForColor.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
		}
	}
	
	public override void RotateToNextDirection()
	{
		switch( UnitInfo.UnitColor )
		{
		case eUnitColor.Red: 	UnitInfo.UnitColor = eUnitColor.Green; break;
		case eUnitColor.Green: 	UnitInfo.UnitColor = eUnitColor.Blue; break;
		case eUnitColor.Blue: 	UnitInfo.UnitColor = eUnitColor.Yellow; break;
		case eUnitColor.Yellow: UnitInfo.UnitColor = eUnitColor.Red; break;
		// Any other color leaves the unit as it is: the material is not updated and no trigger
		// fires.
		default: return;
		}

		SetMaterial();

		AnimatorForFlip.SetTrigger( "Activate" );

	}
}
