/*
 * Each frame, mouse input goes to the handler components on the same GameObject, chosen by the
 * current input mode, and is skipped while UICamera reports a hovered object. Awake links the
 * three handlers back to this object, so they must be attached alongside it. Delete, cut, copy,
 * paste and rotate only reach the select handler in select mode.
 */
using UnityEngine;

public class LHUserInput : MonoBehaviour {
	public eInputMode NowInputMode = eInputMode.eCreateUnit;
	eInputMode PrevInputMode;

	private LHInput_Create InputCreate = null;
	private LHInput_Select InputSelect = null;
	private LHInput_InGame InputInGame = null;

	// Use this for initialization
	void Awake () {
		NowInputMode = eInputMode.eCreateUnit;
		InputCreate = GetComponent<LHInput_Create>();
		InputSelect = GetComponent<LHInput_Select>();
		InputInGame = GetComponent<LHInput_InGame>();

		InputCreate.UserInput = this;
		InputSelect.UserInput = this;
		InputInGame.UserInput = this;
	}
	
	// Update is called once per frame
	void Update() {
		if (UICamera.hoveredObject != null) {
			return;
		}
		switch (NowInputMode) 	{
		case eInputMode.eCreateUnit:
			InputSelect.CheckMousePosIn3D();
			InputCreate.CheckLeftClick();
			break;
		case eInputMode.eSelectUnit:
			InputSelect.CheckMousePosIn3D();
			InputSelect.CheckObjectPicking_Select();
			InputSelect.CheckObjectPicking_Focus();
			break;
		case eInputMode.eBlocked:
			break;
		case eInputMode.eInGame:
			InputInGame.Check_UnitPicking();
			break;

		default :
			break;
		}
	}

	public void ResetUserInput() {
		InputInGame.Reset();
	}

	public void ChangeInputMode() {
		// Steps to the next enum value and wraps to eCreateUnit on reaching eMax, so it cycles
		// through the modes in declaration order, then clears any selection.
		NowInputMode++;
		if (NowInputMode == eInputMode.eMax) {
			NowInputMode = eInputMode.eCreateUnit;
		}
		InputSelect.UnSelectAll();
	}

	/// <summary>
	/// Blocks this instance. 막음.
	/// </summary>
	public void Block(bool isBlocked) {
		if (isBlocked) {
			// A second Block(true) before unblocking saves eBlocked itself here, so the following
			// unblock leaves input blocked.
			PrevInputMode = NowInputMode;
			NowInputMode = eInputMode.eBlocked;
		}
		else {
			NowInputMode = PrevInputMode;
			// The saved mode is reset after it is restored, so a second unblock in a row switches
			// to eCreateUnit.
			PrevInputMode = eInputMode.eCreateUnit;
		}
	}

	public void SetInputMode(eInputMode mode) {
		// Sets any mode directly with no wrapping, and clears the selection like ChangeInputMode.
		NowInputMode = mode;
		InputSelect.UnSelectAll();
	}

	public void SetCreateSize(int x, int y) {
		InputCreate.m_SizeX = x;
		InputCreate.m_SizeY = y;
	}

	public void RemoveSelectedObjects() {
		if (NowInputMode == eInputMode.eSelectUnit) {
			InputSelect.RemoveSelectedObjects();
		}
	}

	public void CutSelectedObject() {
		if (NowInputMode == eInputMode.eSelectUnit) {
			InputSelect.CutSelectedObject();
		}
	}
	public void CopySelectedObject() {
		if (NowInputMode == eInputMode.eSelectUnit) {
			InputSelect.CopySelectedObject();
		}
	}
	public void PasteSelectedObject() {
		if (NowInputMode == eInputMode.eSelectUnit) {
			InputSelect.PasteSelectedObject();
		}
	}
	public void RotateSelectedObject() {
		
		if (NowInputMode == eInputMode.eSelectUnit) {
			InputSelect.RotateSelectedObject();
		}
	}

	public void SaveDirection(eUnitType type, eUnitDirection direction) {
		InputCreate.SetDirection(type, direction);
	}
}
