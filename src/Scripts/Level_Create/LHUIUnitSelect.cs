/*
 * The level editor's unit palette. Start attaches ButtonMessage to each palette button and hands
 * this object to LHInput_Create. A normal click loads the button's unit settings into the toggles,
 * selects that unit for creation, forces the create size to one for types that can't be sized, and
 * opens the color picker for colorable types. The toggle and color-pick handlers write straight
 * into the shared LHInput_Create.NowCreateUnitInfo.
 */
using UnityEngine;

public class LHUIUnitSelect : MonoBehaviour 
{
	public LHInput_Create			m_InputCreate;
	public LHUIColorPick			m_ColorPickWindow;

	public GameObject[] m_Buttons;

	//--------------------------------
	public UIToggle MovableCheck;
	public UIToggle RotatableCheck;
	public UIToggle RayDir1Check;
	public UIToggle RayDir2Check;
	public UIToggle RayDir3Check;
	public UIToggle RayDir4Check;
	public LHUIButtonColorSet RayColor1;
	public LHUIButtonColorSet RayColor2;
	public LHUIButtonColorSet RayColor3;
	public LHUIButtonColorSet RayColor4;

	//--------------------------------

	public delegate void SetColorCallback(eUnitColor color);
	void Start()
	{
		for( int i=0; i<m_Buttons.Length; i++ )
		{
			if( m_Buttons[i] )
			{
				// Empty slots in m_Buttons are skipped.
				UIEventListener.Get(m_Buttons[i]).onClick += ButtonMessage;
			}
		}

		// Gives the input handler a reference back to this palette.
		m_InputCreate.m_UnitSelectUI = this;
	}

	public void ButtonMessage( GameObject go )
	{
		Debug.Log("LHUIUnitSelect.ButtonMessage()\n GameObject's Name : " + go.name );

		LHUIUnitSelectInfo info = go.GetComponent<LHUIUnitSelectInfo>();

		// The error is only logged; a button without LHUIUnitSelectInfo still throws at the next
		// use of info.
		if( info == null )
			Debug.LogError("Selected UI  is not LHUIUnitSelectInfo\n");

		if ( UICamera.currentTouchID == -1 )	// Normal Click
		{
			SetupUI_BySelectInfo( info.UnitInfo );
			m_InputCreate.SelectUnit( info.UnitInfo );
			Debug.Log("SelectUnit\n Type : " + info.UnitInfo.UnitType + " / Direction : " + info.UnitInfo.UnitDirection );


			// Set M_TopUI's CreateSize to 1
			if( ! CanCreateBySize( info.UnitInfo.UnitType ) )
			{
				m_InputCreate.m_TopUI.SetCreateSizeToOne();
			}

			// if it's colorable, Open ColorPick window
			if( CanColorSelect( info.UnitInfo.UnitType ) )
			{
				// The picked color goes to LHUnitManager.SetUnitColor; types rejected by
				// CanColorSelect get no picker.
				m_ColorPickWindow.OpenSelf( LHUnitManager.SetUnitColor );
			}

		}
		else if ( UICamera.currentTouchID == -2 ) // hover on Click
		{
			// Only a touch ID of -2 opens the button's variations, and -3 currently does nothing.
			info.OpenVariations();
		}
		else if ( UICamera.currentTouchID == -3 ) // Press - DoubleTouch
		{
		}
	}


	public void CloseAllVariations()
	{
		foreach( GameObject go in m_Buttons )
		{
			// Null entries are tolerated here, unlike in Start's loop, which also skips them.
			LHUIUnitSelectInfo info = go ? go.GetComponent<LHUIUnitSelectInfo>() : null;
			if( info )
				info.CloseVariations();
		}
	}


	public void CloseColorPickWindow()
	{
		m_ColorPickWindow.CloseSelf();
	}

	//
	//--------------------------------------------------------



	private void SetupUI_BySelectInfo( LHUnit.LHUnitInfo unitInfo )
	{
		// Only the move and rotate toggles are synced from the selected unit; the ray-direction
		// toggles and ray colors keep their previous state.
		MovableCheck.value = unitInfo.IsMovable;
		RotatableCheck.value = unitInfo.IsRotatable;
	}


	// SendMessage
	public void OnClickMovableCheck()
	{
		LHInput_Create.NowCreateUnitInfo.IsMovable = MovableCheck.value;
	}
	public void OnClickRotatableCheck()
	{
		LHInput_Create.NowCreateUnitInfo.IsRotatable = RotatableCheck.value;
	}
	public void OnClickRayDir1Check()
	{
		// Each ray check box owns one fixed slot and direction: slot 0 is Top, slot 1 Left, slot 2
		// Right and slot 3 Bottom, and an unchecked box stores None.
		LHInput_Create.NowCreateUnitInfo.RayDirs[0] = RayDir1Check.value ? eUnitDirection.Top : eUnitDirection.None;
	}
	public void OnClickRayDir2Check()
	{
		LHInput_Create.NowCreateUnitInfo.RayDirs[1] = RayDir2Check.value ? eUnitDirection.Left : eUnitDirection.None;
	}
	public void OnClickRayDir3Check()
	{
		LHInput_Create.NowCreateUnitInfo.RayDirs[2] = RayDir3Check.value ? eUnitDirection.Right : eUnitDirection.None;
	}
	public void OnClickRayDir4Check()
	{
		LHInput_Create.NowCreateUnitInfo.RayDirs[3] = RayDir4Check.value ? eUnitDirection.Bottom : eUnitDirection.None;
	}
	public void OnColorPick1()
	{
		// The picker callback stores the color in ray slot 0 and tints RayColor1 to match; the
		// other three handlers do the same for slots 1 to 3.
		m_ColorPickWindow.OpenSelf(
				delegate( eUnitColor color ){

					LHInput_Create.NowCreateUnitInfo.MultipleColors[0] = color;
					RayColor1.SetColors( LHUnitMaterialManager_Texture.ConvertEnumToColor( color ) );
				}
			);
	}
	public void OnColorPick2()
	{
		m_ColorPickWindow.OpenSelf(
			delegate( eUnitColor color ){
				
				LHInput_Create.NowCreateUnitInfo.MultipleColors[1] = color;
				RayColor2.SetColors( LHUnitMaterialManager_Texture.ConvertEnumToColor( color ) );
			}
			);
	}
	public void OnColorPick3()
	{
		m_ColorPickWindow.OpenSelf(
			delegate( eUnitColor color ){
				
				LHInput_Create.NowCreateUnitInfo.MultipleColors[2] = color;
				RayColor3.SetColors( LHUnitMaterialManager_Texture.ConvertEnumToColor( color ) );
			}
			);
	}
	public void OnColorPick4()
	{
		m_ColorPickWindow.OpenSelf(
			delegate( eUnitColor color ){
				
				LHInput_Create.NowCreateUnitInfo.MultipleColors[3] = color;
				RayColor4.SetColors( LHUnitMaterialManager_Texture.ConvertEnumToColor( color ) );
			}
			);
	}


	//
	//--------------------------------------------------------
	//--------------------------------------------------------

	private bool CanCreateBySize( eUnitType unitType )
	{
		// Only ColorSpread and Colorable units can be placed with a create size above one; any
		// other type forces the size back to one.
		if( unitType == eUnitType.ColorSpread || unitType == eUnitType.Colorable )
		{
			return true;
		}
		else
			return false;
	}

	private bool CanColorSelect( eUnitType unitType )
	{
		// Every type except None and Disabled opens the color picker.
		if( unitType == eUnitType.None || unitType == eUnitType.Disabled )
		{
			return false;
		}
		else
			return true;
	}
}
