using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;               // FileInfo 클래스가 저장되어있는 namespace

public class LHInput_Select : MonoBehaviour {
	/// <summary>
	/// Distance of ray.
	/// </summary>
	const float m_RayDistance = 1000f;
	/// <summary>
	/// The m_mouse left click ray.
	/// </summary>
	private Ray m_LeftClickRay;
	/// <summary>
	/// The m_mouse left click raycast hit.
	/// </summary>
	private RaycastHit m_LeftClickHit;

	private Ray m_RightClickRay;
	private RaycastHit m_RightClickHit;

	private Ray m_CursorRay;
	private RaycastHit m_CursorRayHit;

	private Vector3 m_LeftRayOri = Vector3.zero;
	private Vector3 m_LeftRayDest = Vector3.zero;
	private Vector3 m_RightRayOri = Vector3.zero;
	private Vector3 m_RightRayDest = Vector3.zero;
	private Vector3 m_CursorRayOri = Vector3.zero;
	private Vector3 m_CursorRayDest = Vector3.zero;

	private Vector3 m_MousePicking1 = Vector3.zero;
	private Vector3 m_MousePicking2 = Vector3.zero;
	private Rect m_SelectionBox = new Rect();

	public Texture m_AreaSelectBox;

	private eMouseDraggingMode m_DraggingMode = eMouseDraggingMode.None;
	public enum eMouseDraggingMode : int {
		None,
		Pressin,
		Dragging,
	}

	public LHUserInput UserInput { private get; set; }


	private Ray m_PickingRay;
	private RaycastHit m_PickingRayHit;
	private Vector3 m_PickingRayOri = Vector3.zero;
	private Vector3 m_PickingRayDest = Vector3.zero;

	private LHUnit m_NowFocusingUnit = null;
	public GameObject m_mouseCursorIn3D;

	public List<LHUnit> m_NowSelectedObjects;
	private LHUnit.LHUnitInfo[,] m_SelectedMainGridInfo;


	public GameObject m_Anchor_Gizmos;
	public List<GameObject> m_NowSelectedGizmos;

	// GlobalMousePicking
	LHPoint2D m_CursorPos = new LHPoint2D();

	bool m_IsCut = false;
	List<LHUnit> m_CutObjects = new List<LHUnit>();

	private LHUnitManager m_Unitmanager;
	private LHPickingPlane m_PickingPlane;

	void Awake () {
		m_Unitmanager = GetComponent<LHUnitManager>();
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		if (m_DraggingMode == eMouseDraggingMode.Dragging) {
			GUI.color = new Color(1, 1, 1, 0.7f);
			// Input.mousePosition has its origin at the bottom left and GUI at the top left, so y
			// is flipped. With Screen.height 1080, y 100 and height 200, the box is drawn from y
			// 780.
			Rect tempBox = new Rect(m_SelectionBox.x, Screen.height - m_SelectionBox.y - m_SelectionBox.height, m_SelectionBox.width, m_SelectionBox.height);
			GUI.DrawTexture(tempBox, m_AreaSelectBox, ScaleMode.StretchToFill);
		}
	}

	/// <summary>
	/// Focus changes only when a different LHUnit is hit. A hit on an object without LHUnit keeps
	/// the current focus, and only a complete miss clears it.
	/// </summary>
	public void CheckObjectPicking_Focus() {
		m_PickingRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		m_PickingRayOri = m_PickingRay.origin;
		m_PickingRayDest = m_PickingRayOri + m_PickingRay.direction * m_RayDistance;
		Debug.DrawLine(m_PickingRayOri, m_PickingRayDest, new Color(1f, 0f, 0f, 1f));

		// Calculate Mask
		int layerMask = 1 << LayerMask.NameToLayer("SelectableObject");

		// If hit
		if (Physics.Raycast(m_PickingRay, out m_PickingRayHit, m_RayDistance, layerMask)) {
			Debug.DrawLine(m_PickingRayOri, m_PickingRayHit.point, new Color(1f, 1f, 0f, 1f));
			GameObject hitObject = m_PickingRayHit.transform.gameObject;

			if (hitObject) {
				LHUnit focusUnit = hitObject.GetComponent<LHUnit>();
				if (focusUnit && m_NowFocusingUnit != focusUnit) {
					if (m_NowFocusingUnit) {
						m_NowFocusingUnit.SetPicking(false);
					}
					m_NowFocusingUnit = focusUnit;
					m_NowFocusingUnit.SetPicking(true);
				}
				
			}
		}
		else {
			if (m_NowFocusingUnit) {
				m_NowFocusingUnit.SetPicking(false);
			}
			m_NowFocusingUnit = null;
		}
	}

	/// <summary>
	/// Mouse state runs None, then Pressin on press, then Dragging once the cursor moves more than
	/// 1 pixel. Release becomes a click pick or an area select, then returns to None.
	/// </summary>
	public void CheckObjectPicking_Select() {
		if (Input.GetMouseButtonDown(0)) {
			Debug.Log("GetMouseButtonDown(0)!\n");
			m_DraggingMode = eMouseDraggingMode.Pressin;
			m_MousePicking1 = Input.mousePosition;
			m_MousePicking2 = Input.mousePosition;
			// Resets the box to zero size at the press point, so a box from an earlier drag is not
			// drawn or used.
			CheckSelectionBox();
		}

		if (Input.GetMouseButtonUp(0)) {
			// Every release clears the previous selection, so a click or drag replaces it rather
			// than adding to it.
			UnSelectAll();
			if (m_DraggingMode != eMouseDraggingMode.Dragging) {
				m_LeftClickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
				m_LeftRayOri = m_LeftClickRay.origin;
				m_LeftRayDest = m_LeftRayOri + m_LeftClickRay.direction * m_RayDistance;

				// Calculate Mask
				int layerMask = 1 << LayerMask.NameToLayer("SelectableObject");
				// If hit
				if (Physics.Raycast(m_LeftClickRay, out m_LeftClickHit, m_RayDistance, layerMask)) {
					GameObject hitObject = m_LeftClickHit.transform.gameObject;
					Debug.Log("Hit Object : " + hitObject.name);

					LHUnit unit = hitObject.GetComponent<LHUnit>();
					if (unit) {
						bool IsNewSelect = SelectObject(unit);
						if (IsNewSelect) {
							RefreshSelectedGizmos();
							ColorSelectedObjects();
							Debug.Log("SelectedObject : " + unit.name + "\nUniqueIndex : " + unit.UniqueIndex);
						}
						
					}
				}
				m_DraggingMode = eMouseDraggingMode.None;
			}
			else if (m_DraggingMode == eMouseDraggingMode.Dragging) {
				AreaSelect();
				RefreshSelectedGizmos();
				ColorSelectedObjects();
				m_DraggingMode = eMouseDraggingMode.None;
			}
		}
		Debug.DrawLine(m_LeftRayOri, m_LeftClickHit.point, new Color(1, 0, 0, 1));
		Debug.DrawLine(m_LeftRayOri, m_LeftRayDest, new Color(0, 1, 0, 1));
		Debug.DrawLine(m_RightRayOri, m_RightClickHit.point, new Color(0, 1, 0, 1));
		Debug.DrawLine(m_RightClickHit.point, m_RightRayDest, new Color(1, 0, 0, 1));

		if (m_DraggingMode == eMouseDraggingMode.Pressin) {
			m_MousePicking2 = Input.mousePosition;
			if ((m_MousePicking1 - m_MousePicking2).magnitude > 1) {
				m_DraggingMode = eMouseDraggingMode.Dragging;
			}
		}

		if (m_DraggingMode == eMouseDraggingMode.Dragging) {
			m_MousePicking2 = Input.mousePosition;
			CheckSelectionBox();
		}
	}

	public void CheckMousePosIn3D() {
		m_CursorRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		m_CursorRayOri = m_CursorRay.origin;
		m_CursorRayDest = m_CursorRayOri + m_CursorRay.direction * m_RayDistance;
		Debug.DrawLine(m_CursorRayOri, m_CursorRayDest, new Color(1f, 0f, 0f, 1f));

		// Calculate Mask
		int layerMask = 1 << LayerMask.NameToLayer("PickingPlane");

		// If hit
		if (Physics.Raycast(m_CursorRay, out m_CursorRayHit, m_RayDistance, layerMask)) {
			GameObject hitObject = m_CursorRayHit.transform.gameObject;

			if (hitObject) {
				m_PickingPlane = hitObject.GetComponent<LHPickingPlane>();

				if (m_PickingPlane) {
					m_CursorPos = m_PickingPlane.SetMainDebugPanel(m_CursorRayHit.point);
				}
			}
		}
	}


	private bool SelectObject(LHUnit unit) {
		// Duplicates are matched by UniqueIndex, not by reference.
		if (m_NowSelectedObjects.Exists(x => x.UniqueIndex == unit.UniqueIndex)) {
			Debug.Log("AddToSelectedObjects - Already exist\n unit.m_UniqueIndex : " + unit.UniqueIndex);
			return false;
		}
		else {
			m_NowSelectedObjects.Add(unit);
			return true;
		}
	}

	public void UnSelectAll() {
		UnColorSelectedObjects();
		m_NowSelectedObjects.Clear();
		RefreshSelectedGizmos();
	}

	public void RemoveSelectedObjects() {
		foreach(LHUnit unit in m_NowSelectedObjects) {
			m_Unitmanager.RemoveUnit(unit);
		}
		m_NowSelectedObjects.Clear();
		RefreshSelectedGizmos();	
	}

	private void RefreshSelectedGizmos() {
		RemoveAllSelectedBox();
		foreach (LHUnit unit in m_NowSelectedObjects) {
			// The gizmo sits at a fixed height of 0.4 under the unit's x and z.
			Vector3 subVector = new Vector3(unit.transform.position.x, 0.4f, unit.transform.position.z);
			CreateSelectedBox(subVector);
		}
	}


	private void CreateSelectedBox(Vector3 pos) {
		GameObject obj = Instantiate(Resources.Load("PreFab/Gizmos/SelectedBox")) as GameObject;
		if (obj == null) {
			Debug.LogError("PreFab is null!\nMayBe wrong prefab path");
			return;
		}
		obj.transform.position = pos;
		obj.transform.parent = m_Anchor_Gizmos.transform;
		m_NowSelectedGizmos.Add(obj);
	}

	private void RemoveAllSelectedBox() {
		for (int i = 0; i < m_NowSelectedGizmos.Count; i++) {
			// Destroys the gizmos immediately so they are gone in this frame, before the new boxes
			// are created.
			GameObject.DestroyImmediate(m_NowSelectedGizmos[i]);
		}
		m_NowSelectedGizmos.Clear();
	}


	private void ColorSelectedObjects() {
		foreach(LHUnit unit in m_NowSelectedObjects) {
			unit.SetSelected_Editor(true);
		}
	}

	private void UnColorSelectedObjects() {
		foreach (LHUnit unit in m_NowSelectedObjects) {
			unit.SetSelected_Editor(false);
		}
	}

	/// <summary>
	/// WorldToScreenPoint and m_SelectionBox both use bottom-left pixel coordinates, and
	/// Rect.Contains ignores z. There is no duplicate check here; the selection was already cleared
	/// on release.
	/// </summary>
	private void AreaSelect() {
		Camera camera = Camera.main;
		foreach (LHUnit unit in m_Unitmanager.GetUnitList()) {
			Vector3 screenPosition = camera.WorldToScreenPoint(unit.transform.position);
			if (m_SelectionBox.Contains(screenPosition)) {
				m_NowSelectedObjects.Add(unit);
			}
		}
	}

	/// <summary>
	/// Keeps width and height non-negative whatever the drag direction. A drag from (300,200) to
	/// (100,50) gives x 100, y 50, width 200, height 150.
	/// </summary>
	private void CheckSelectionBox() {
		float _startX = Mathf.Min(m_MousePicking1.x, m_MousePicking2.x);
		float _startY = Mathf.Min(m_MousePicking1.y, m_MousePicking2.y);
		float _sizeX = Mathf.Abs(m_MousePicking1.x - m_MousePicking2.x);
		float _sizeY = Mathf.Abs(m_MousePicking1.y - m_MousePicking2.y);
		m_SelectionBox = new Rect(_startX, _startY, _sizeX, _sizeY);
	}





	// 가장 작은 Local좌표를 0, 0으로 계산하고 거기서부터 선택 범위만큼을 m_SelectedMainGridInfo에 저장해둔다.
	// 복사시에는 해당 Info를 현재 좌표와 비교해서 상대적인 위치로 rendering한다.

	private void CopySelectedUnitsInfoToClipBoard() {
		// With an empty selection, the previous clipboard is kept.
		if (m_NowSelectedObjects.Count == 0) {
			return;
		}

		// Sentinels make the first unit set both bounds. For units at (3,5) and (6,7), min is
		// (3,5), the size is 4 by 3, and the offsets are (0,0) and (3,2).
		LHPoint2D _minPos = new LHPoint2D(int.MaxValue, int.MaxValue);
		LHPoint2D _maxPos = new LHPoint2D(int.MinValue, int.MinValue);
		for (int i = 0; i < m_NowSelectedObjects.Count; i++) {
			LHUnit unit = m_NowSelectedObjects[i];
			_minPos.x = Mathf.Min(_minPos.x, unit.PosInGrid.x);
			_minPos.y = Mathf.Min(_minPos.y, unit.PosInGrid.y);

			_maxPos.x = Mathf.Max(_maxPos.x, unit.PosInGrid.x);
			_maxPos.y = Mathf.Max(_maxPos.y, unit.PosInGrid.y);
		}

		Debug.Log("_minPos : " + _minPos.x + "/" + _minPos.y + "\n" + "_maxPos : " + _maxPos.x + "/" + _maxPos.y);

		int _sizeX = _maxPos.x - _minPos.x + 1;
		int _sizeY = _maxPos.y - _minPos.y + 1;

		Debug.Log("_sizeX : " + _sizeX + "/ _sizeY : " + _sizeY + "\n");
		m_SelectedMainGridInfo = new LHUnit.LHUnitInfo[_sizeX, _sizeY];

		Debug.Log("m_NowSelectedObjects.Count : " + m_NowSelectedObjects.Count);
		for (int i = 0; i < m_NowSelectedObjects.Count; i++) {
			LHUnit nowUnit = m_NowSelectedObjects[i];

			int _posX = nowUnit.PosInGrid.x - _minPos.x;
			int _posY = nowUnit.PosInGrid.y - _minPos.y;

			Debug.Log("_nowUnit - Type : " + nowUnit.UnitInfo.UnitType + "_posX : " + _posX + "/ _posY" + _posY + "\n");
			// If two units share a cell, the later one in the list overwrites the earlier.
			m_SelectedMainGridInfo[_posX, _posY] = new LHUnit.LHUnitInfo();
			m_SelectedMainGridInfo[_posX, _posY].CopyFrom(nowUnit.UnitInfo);
		}

		Debug.Log("Selected MainGrid count : " + m_SelectedMainGridInfo.Length);
		
	}

	private void PasteUnitsFromClipBoard(LHPoint2D posToPaste) {
		Debug.Log("posToPaste : " + posToPaste.x + "/" + posToPaste.y);

		// Pasting needs a current selection as well as a filled clipboard.
		if (m_NowSelectedObjects.Count == 0 || m_SelectedMainGridInfo == null) {
			return;
		}

		// A cut removes nothing until paste. The cut units are loaded into the selection so
		// RemoveSelectedObjects deletes them, and the final UnSelectAll clears what is left.
		if (m_IsCut) {
			UnSelectAll();
			m_NowSelectedObjects.AddRange(m_CutObjects);
			RemoveSelectedObjects();
			UnSelectAll();
			m_IsCut = false;
		}

		// m_PickingPlane is the plane last hit by CheckMousePosIn3D, and posToPaste receives the
		// minimum grid corner.
		CreateUnitsFromGridInfo(m_SelectedMainGridInfo, m_PickingPlane, posToPaste);
	}
	

	private void CreateUnitsFromGridInfo(LHUnit.LHUnitInfo[,] unitInfo, LHPickingPlane pickingPlane, LHPoint2D posToPaste) {
		Debug.Log("CreateUnitsFromGridInfo : " + unitInfo.GetLength(0) + "/" + unitInfo.GetLength(1));
		for (int j = 0; j < unitInfo.GetLength(1); j++) {
			for (int i = 0; i < unitInfo.GetLength(0); i++) {
				// Empty cells and cells of type None are skipped. The colour is set per cell,
				// before that cell's unit is created.
				if (unitInfo[i, j] != null && unitInfo[i, j].UnitType != eUnitType.None) {
					LHUnitManager.SetUnitColor(unitInfo[i, j].UnitColor, unitInfo[i, j].UnitType);

					LHPoint2D _pos = new LHPoint2D(posToPaste.x + i, posToPaste.y + j);
					pickingPlane.CreateUnit_GridPos(_pos, unitInfo[i, j]);
				}
			}
		}
	}

	public void CutSelectedObject() {
		CopySelectedUnitsInfoToClipBoard();
		// Stores a copy, because the selection list is cleared and refilled before paste.
		m_CutObjects = new List<LHUnit>(m_NowSelectedObjects);
		m_IsCut = true;
	}
	public void CopySelectedObject() {
		CopySelectedUnitsInfoToClipBoard();
		m_IsCut = false;
	}
	public void PasteSelectedObject() {
		PasteUnitsFromClipBoard(m_CursorPos);
	}
	public void RotateSelectedObject() {
		foreach (LHUnit unit in m_NowSelectedObjects) {
			unit.RotateToNextDirection();
			// Hands the new direction to the create input for this unit type.
			UserInput.SaveDirection(unit.UnitInfo.UnitType, unit.UnitInfo.UnitDirection);
		}
		Debug.Log("RotateSelectedObject!\n");
	}
}
