/*
 * Color palette popup: OpenSelf stores the caller's color callback and shows the popup, and each
 * color button passes its eUnitColor to that callback and then closes the popup.
 */
using UnityEngine;

public class LHUIColorPick : MonoBehaviour
{
	public LHUIUnitSelect m_UnitSelectUI;


	/// <summary>
	/// Set by OpenSelf; the click handlers call it without a null check, so OpenSelf must run
	/// before any color button is clicked.
	/// </summary>
	private LHUIUnitSelect.SetColorCallback SetColorCallback;

	public void OpenSelf( LHUIUnitSelect.SetColorCallback setColor )
	{
		SetColorCallback = setColor;
		gameObject.SetActive(true);
	}

	public void OnClickTransparent()
	{
		SetColorCallback(eUnitColor.Transparent);
		CloseSelf();
	}

	public void OnClickRed()
	{
		SetColorCallback(eUnitColor.Red);
		CloseSelf();
	}
		
	public void OnClickOrange()
	{
		SetColorCallback(eUnitColor.Orange);
		CloseSelf();
	}

	public void OnClickYellow()
	{
		SetColorCallback(eUnitColor.Yellow);
		CloseSelf();
	}
	
	public void OnClickLime()
	{
		SetColorCallback(eUnitColor.Lime);
		CloseSelf();
	}
	
	public void OnClickGreen()
	{
		SetColorCallback(eUnitColor.Green);
		CloseSelf();
	}

	public void OnClickEmerald()
	{
		SetColorCallback(eUnitColor.Emerald);
		CloseSelf();
	}
	
	public void OnClickBlue()
	{
		SetColorCallback(eUnitColor.Blue);
		CloseSelf();
	}
	
	public void OnClickMarine()
	{
		SetColorCallback(eUnitColor.Marine);
		CloseSelf();
	}

	public void OnClickPurple()
	{
		SetColorCallback(eUnitColor.Purple);
		CloseSelf();
	}
	
	public void OnClickMagenta()
	{
		SetColorCallback(eUnitColor.Magenta);
		CloseSelf();
	}

	public void OnClickWhite()
	{
		SetColorCallback(eUnitColor.White);
		CloseSelf();
	}

	public void OnClickGray()
	{
		SetColorCallback(eUnitColor.Gray);
		CloseSelf();
	}

	public void OnClickBlack()
	{
		SetColorCallback(eUnitColor.Black);
		CloseSelf();
	}


	/// <summary>
	/// First closes the unit select UI's variations when one is assigned, then hides this popup;
	/// the stored callback is kept until the next OpenSelf.
	/// </summary>
	public void CloseSelf()
	{
		if( m_UnitSelectUI )
		{
			m_UnitSelectUI.CloseAllVariations();
		}

		gameObject.SetActive(false);
	}
}
