/*
 * References a unit manager and status labels; Awake and Update are empty.
 */
using UnityEngine;




public class LHUIBottomStatus : MonoBehaviour
{
	public LHUnitManager m_UnitManager;

	public UILabel m_UnitCountData;
	public UILabel[] m_UnitData;
	public UILabel m_TotalPrice;

	void Awake () {
	}
	
	void Update () {}
}
