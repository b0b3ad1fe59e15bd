/*
 * Carries the unit settings a palette button selects, and shows or hides that button's variation
 * objects as one group.
 */
using UnityEngine;

public class LHUIUnitSelectInfo : MonoBehaviour 
{
	public LHUnit.LHUnitInfo UnitInfo;
	public GameObject[] m_Variations;


	public void OpenVariations()
	{
		foreach( GameObject go in m_Variations )
		{
			go.SetActive( true );
		}
	}

	public void CloseVariations()
	{
		foreach( GameObject go in m_Variations )
		{
			go.SetActive( false );
		}
	}
}
