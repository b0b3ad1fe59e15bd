/*
 * A unit whose body takes the material for its colour, and whose state check passes when the
 * blending system's colour at its grid position equals its own.
 */
using UnityEngine;

public class LHUnitColorable : LHUnit
{
	public GameObject ObjectForColor;

	public override void SetMaterial()
	{
		if( ObjectForColor )
		{
			ObjectForColor.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
		}
	}

	public override bool IsCheckable()
	{
		return true;
	}

	public override bool CheckState( LHGridPreFab grid )
	{
		return grid.BlendingSystem.GetColor( PosInGrid ) == UnitInfo.UnitColor;
	}
}
