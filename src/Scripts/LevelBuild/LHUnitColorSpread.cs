/*
 * A color-spreading unit with two bodies, short and long. SetMovable shows the short body for
 * movable units and the long one otherwise, and makes the visible body the target that SetMaterial
 * colors.
 */
using UnityEngine;

public class LHUnitColorSpread : LHUnit
{
	public GameObject ObjectForColor;

	public GameObject ObjectColor_Short;
	public GameObject ObjectColor_Long;
	
	public override void SetMaterial()
	{
		if( ObjectForColor )
		{
			ObjectForColor.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
		}
	}

	public override void SetMovable( bool isMovable )
	{
		base.SetMovable ( isMovable );

		if( isMovable )
		{
			ObjectColor_Short.SetActive(true);
			ObjectColor_Long.SetActive(false);
			// The color target is retargeted here, so calling SetMaterial after SetMovable colors
			// the body that is actually visible.
			ObjectForColor = ObjectColor_Short;
		}
		else
		{
			ObjectColor_Short.SetActive(false);
			ObjectColor_Long.SetActive(true);
			ObjectForColor = ObjectColor_Long;
		}
	}
}
