using UnityEngine;
using System;

/// <summary>
/// Editor toolbar target. It forwards UI buttons and shortcut keys to user input, the unit manager,
/// the grid and the camera, and handles .cpd load and save through the file browser.
/// </summary>
public class LHTopUI : MonoBehaviour
{
	public LHUserInput m_UserInput;
	public LHUnitManager m_UnitManager;

	public UIInput m_CreateSizeX;
	public UIInput m_CreateSizeY;

	public UIInput m_BridgeWidth;
	public UIInput m_BridgeLength;

	public LHFileBrowser m_FileBrowser;
	
	public LHUndoMulti m_UndoMultiSystem = new LHUndoMulti();
	
	public LHDataHandler DataHandler = new LHDataHandler();
	public LHDataHandler_V2 DataHandlerV2 = new LHDataHandler_V2();
	public LHDataHandler_V3 DataHandlerV3 = new LHDataHandler_V3();
	
	public LHGridPreFab GridPrefab;

	// 도움말창을 보여주는 오브젝트
	public GameObject m_HelpLayer;
	
	// 카메라 컨트롤
	public LHCamera m_Camera;


	// 최근 로드한 파일의 이름. 게임 시작시에는 null
	public string LastLoadedFileName;

	// 최근 로드한 파일의 경로. 게임 시작시에는 null
	public string LastLoadedFilePath;
		


	#region UI Commands (LHUICommandInterface)
	/// <summary>
	/// Entering create mode always resets the brush to 1 x 1, both in user input and in the two
	/// size fields.
	/// </summary>
	public void CreateMode()
	{
		m_UserInput.SetInputMode( eInputMode.eCreateUnit );

		// 크기 지정을 1 * 1 로 되돌림
		SetCreateSizeToOne();
	}
	
	/// <summary>
	/// Applies the typed create size. On invalid input the fields go back to 1 and the input mode
	/// is left unchanged.
	/// </summary>
	public void OnSubmitCreateSize()
	{
		if( false == CheckCreateSize() )
		{
			return;
		}
		
		
		// Parse cannot throw here, because CheckCreateSize has already shown that both values
		// parse to positive ints.
		int sizeX = int.Parse(m_CreateSizeX.value);
		int sizeY = int.Parse(m_CreateSizeY.value);
		
		m_UserInput.SetCreateSize( sizeX, sizeY );
		m_UserInput.SetInputMode( eInputMode.eCreateUnit );
	}
	
	/// <summary>
	/// TryParse leaves 0 on failure, so empty or non-numeric text falls into the &lt;= 0 branch.
	/// For example "abc" x "3" resets both fields to "1".
	/// </summary>
	bool CheckCreateSize()
	{
		int sizeX, sizeY;
		int.TryParse(m_CreateSizeX.value, out sizeX);
		int.TryParse(m_CreateSizeY.value, out sizeY);
		
		// Set to 1, 1 and return false;
		if( sizeX <= 0 || sizeY <= 0)
		{
			SetCreateSizeToOne();
			return false;
		}
		return true;
	}
	
	public void SetCreateSizeToOne()
	{
		m_UserInput.SetCreateSize( 1, 1 );
		m_CreateSizeX.value = "1";
		m_CreateSizeY.value = "1";
	}
	
	public void SelectMode()
	{
		m_UserInput.SetInputMode( eInputMode.eSelectUnit );
	}
	
	public void EditObjectMode()
	{
	}


	#region Create, Delete, Paste, Cut...
	/// <summary>
	/// Every change to units in this class ends with ResetGridSystem: delete, rotate, new, load,
	/// undo and redo.
	/// </summary>
	public void DeleteSelectedObject()
	{
		m_UserInput.RemoveSelectedObjects();
		GridPrefab.ResetGridSystem();
	}

	public void CutSelectedObject()
	{
		m_UserInput.CutSelectedObject();
	}

	public void CopySelectedObject()
	{
		m_UserInput.CopySelectedObject();
	}

	public void PasteSelectedObject()
	{
		m_UserInput.PasteSelectedObject();
	}

	/// <summary>
	/// History is added after the rotation, so the entry holds the rotated state.
	/// </summary>
	public void RotateSelectedObject()
	{
		m_UserInput.RotateSelectedObject();
		AddStatusToHistory();
		GridPrefab.ResetGridSystem();
	}
	#endregion Create, Delete, Paste, Cut...



	#region File Load/Save
	public void NewFile()
	{
		m_UserInput.ResetUserInput();
		m_UnitManager.RemoveAllUnit();
		GridPrefab.ResetGridSystem();
	}

	/// <summary>
	/// Input and camera stay locked while the browser is open. Only AfterBrowserClosed_Save unlocks
	/// them, so every close of the browser has to reach that callback.
	/// </summary>
	public void SaveDataToFile()
	{
		Debug.Log("LHTopUI::SaveDataToFile\n");

		m_UserInput.ResetUserInput();

		// 파일 매니저가 활동중일 때는 모든 입력을 막는다.
		m_UserInput.Block( true );
		m_Camera.m_DisableMove = true;
		
		// 파일 매니저를 열고, 파일명/위치 확정을 받아서 저장 함수 호출
		m_FileBrowser.ShowBrowser( FileBrowser.eFileBrowserMode.Save,
		                          AfterBrowserClosed_Save );
	}
		
	/// <summary>
	/// Saves to the last loaded path without opening the browser. Before any load the path is null,
	/// so the save stops at the length check.
	/// </summary>
	public void SaveDataToFile_Force()
	{
		AfterBrowserClosed_Save(LastLoadedFilePath, null);
	}
	
	
	public void LoadDataFromFile()
	{
		Debug.Log("LHTopUI::LoadDataFromFile\n");

		m_UserInput.ResetUserInput();
		
		// 파일 매니저가 활동중일 때는 모든 입력을 막는다.
		m_UserInput.Block( true );
		m_Camera.m_DisableMove = true;

		// 파일 매니저를 열고, 파일명/위치 확정을 받도 나서 로딩 함수 호출
		m_FileBrowser.ShowBrowser( FileBrowser.eFileBrowserMode.Open,
		                          AfterBrowserClosed_Load );
	}

	public void LoadDataFromFile_Old()
	{
		Debug.Log("LHTopUI::LoadDataFromFile\n");
		
		m_UserInput.ResetUserInput();
		
		// 파일 매니저가 활동중일 때는 모든 입력을 막는다.
		m_UserInput.Block( true );
		m_Camera.m_DisableMove = true;
		
		// 파일 매니저를 열고, 파일명/위치 확정을 받도 나서 로딩 함수 호출
		m_FileBrowser.ShowBrowser( FileBrowser.eFileBrowserMode.Open,
		                          AfterBrowserClosed_Load_Old );
	}

	void AfterBrowserClosed_Load(string _filePath, string lastDir)
	{
		m_Camera.m_DisableMove = false;
		
		// 파일 매니저가 활동중일 때는 모든 입력을 막는다.
		m_UserInput.Block( false );

		Debug.Log("Path : " + _filePath + "\n");
		// A null path (browser closed with X) or one under 3 characters stops here after
		// unlocking. The current units stay.
		if (_filePath == null || _filePath.Length < 3) {
			Debug.LogWarning("Path is too short : " + _filePath);
			return;
		}

		// The check is case-sensitive. "Stage_3" becomes "Stage_3.cpd", and "a.CPD" becomes
		// "a.CPD.cpd".
		if (false == _filePath.EndsWith (".cpd")) {
			Debug.Log("File Path don't end with .cpd\n" + _filePath + " / Add .cpd");
			_filePath = _filePath + ".cpd";
		}
		
		// 파일->로드를 선택했을 때
		//    1. 파일명이 null (X 버튼 종료)
		//    2. 파일명이 정상
		// 두 경우 모두 현재 표시 중인 유닛을 모두 제거함
		m_UnitManager.RemoveAllUnit();

		DataHandlerV3.LoadFromFile( _filePath, GridPrefab.PickingPlane, m_Camera);
		GridPrefab.ResetGridSystem();

		// last file path 갱신
		int stageIndex = _filePath.LastIndexOf("Stage");
		LastLoadedFileName = stageIndex >= 0 ? _filePath.Substring( stageIndex ) : System.IO.Path.GetFileName( _filePath );
		LastLoadedFilePath = _filePath;
	}

	/// <summary>
	/// Loads through DataHandlerV2 without the camera, and leaves LastLoadedFileName and
	/// LastLoadedFilePath unchanged.
	/// </summary>
	void AfterBrowserClosed_Load_Old(string _filePath, string lastDir)
	{
		m_Camera.m_DisableMove = false;
		
		// 파일 매니저가 활동중일 때는 모든 입력을 막는다.
		m_UserInput.Block( false );
		
		Debug.Log("Path : " + _filePath + "\n");
		if (_filePath == null || _filePath.Length < 3) {
			Debug.LogWarning("Path is too short : " + _filePath);
			return;
		}
		
		if (false == _filePath.EndsWith (".cpd")) {
			Debug.Log("File Path don't end with .cpd\n" + _filePath + " / Add .cpd");
			_filePath = _filePath + ".cpd";
		}
		
		// 파일->로드를 선택했을 때
		//    1. 파일명이 null (X 버튼 종료)
		//    2. 파일명이 정상
		// 두 경우 모두 현재 표시 중인 유닛을 모두 제거함
		m_UnitManager.RemoveAllUnit();
		
		DataHandlerV2.LoadFromFile( _filePath, GridPrefab.PickingPlane);
		GridPrefab.ResetGridSystem();
	}
	
	// if OK is clicked.
	void AfterBrowserClosed_Save(string _filePath, string lastDir)
	{
		// 카메라 이동 허용.
		m_Camera.m_DisableMove = false;

		// 파일 매니저가 비활성화 상태 되었을 때는 모든 입력을 받을 수 있다.
		m_UserInput.Block( false );

		Debug.Log("Path : " + _filePath);
		if (_filePath == null || _filePath.Length < 3) {
			Debug.LogWarning("Path is too short : " + _filePath);
			return;
		}

		if (false == _filePath.EndsWith (".cpd")) {
			Debug.Log("File Path don't end with .cpd\n" + _filePath + " / Add .cpd");
			_filePath = _filePath + ".cpd";
		}

		// 파일 저장 처리!
		DataHandlerV3.SaveToFile( _filePath, GridPrefab._GridData, m_Camera.GetCameraInfo(eCameraMode.InGameIso) );

	}
	
	void ConvertData_OldToNew()
	{
	}
	
	/// <summary>
	/// Rewrites Stage_1.cpd to Stage_74.cpd under StreamingAssets in place. Each file is loaded,
	/// its colors converted, then saved over the same path.
	/// </summary>
	void ConvertData_OldToNew2()
	{
		for( int i = 1; i <= 74; ++i )
		{
			// Units are cleared every pass so one stage's units do not end up in the next file.
			m_UnitManager.RemoveAllUnit();
			
			Debug.Log("LoadStage()\nPlatform : " + Application.platform);
			string path = Application.streamingAssetsPath;			
			path += "/Stage_";
			path += i.ToString();
			path += ".cpd";
			UnityEngine.Debug.Log("LoadStage() - file path :\n" + path );
			
			DataHandlerV3.LoadFromFile( path, GridPrefab.PickingPlane, m_Camera);
			GridPrefab.ConvertColors();
			DataHandlerV3.SaveToFile( path, GridPrefab._GridData, m_Camera.GetCameraInfo(eCameraMode.InGameIso) );
		}
	}
	#endregion



	#region Shift All Units
	void ShiftAllUnitToRight()
	{
		GridPrefab.ShiftAllUnitToRight();
	}
			
	void ShiftAllUnitToUp()
	{
		GridPrefab.ShiftAllUnitToUp();
	}
	
	void ShiftAllUnitToLeft()
	{
		GridPrefab.ShiftAllUnitToLeft();
	}
			
	void ShiftAllUnitToDown()
	{
		GridPrefab.ShiftAllUnitToDown();
	}
	#endregion



	#region Undo / Redo
	public void AddStatusToHistory()
	{
		m_UndoMultiSystem.AddNowStatus(GridPrefab);
	}

	// For Undo, Redo, Copy, Cut, Paste, etc...
	public void Undo()
	{
		// Displayed units are removed through the passed callback. The grid is reset after the
		// restore.
		m_UndoMultiSystem.Undo( GridPrefab.PickingPlane,
		       new CallBackLambda2(delegate{m_UnitManager.RemoveAllUnit();}) );
		GridPrefab.ResetGridSystem();
	}

	public void Redo()
	{
		m_UndoMultiSystem.Redo( GridPrefab.PickingPlane,
		       new CallBackLambda2(delegate{m_UnitManager.RemoveAllUnit();}) );
		GridPrefab.ResetGridSystem();
	}
	
	#endregion

	public void ZoomIn()
	{
		// Positive values move the camera forward, negative values back, 100 units per click.
		m_Camera.Move_Forward( 100.0f );
	}
		
	public void ZoomOut()
	{
		m_Camera.Move_Forward( -100.0f );
	}
	
	public void ToggleGridShow()
	{
		GridPrefab.TogglePickingPlaneShow();
	}

	public void ToggleHelpLayer()
	{
		m_HelpLayer.SetActive(!m_HelpLayer.active);
	}
	#endregion UI Commands (LHUICommandInterface)


	public void SetInGameCamera()
	{
		m_Camera.SaveNowCameraInfoToInGameCamera();
	}


	/// <summary>
	/// Local time without zero padding: month 3 and day 7 add "37", hour 9 and minute 5 add "95".
	/// Result is
	/// "&lt;year&gt;&lt;month&gt;&lt;day&gt;_&lt;hour&gt;&lt;minute&gt;_&lt;userName&gt;.cpd".
	/// </summary>
	public string MakeSaveFileName(string userName)
	{
		DateTime now = System.DateTime.Now;
		String fileName = now.Year.ToString();
		fileName += now.Month.ToString();
		fileName += now.Day.ToString();
		fileName += "_";
		fileName += now.Hour.ToString();
		fileName += now.Minute.ToString();
		fileName += "_";
		fileName += userName;
		fileName += ".cpd";
		UnityEngine.Debug.Log("MakeSaveFileName()\n" + fileName);
		return fileName;
	}

	void Update()
	{
		CheckShortcutKeys();
	}

	void CheckShortcutKeys()
	{
		// ctrl + z
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Z))
		{
			Undo();
		}

		// ctrl + y
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Y))
		{
			Redo();
		}


		// delete
		if (Input.GetKeyUp(KeyCode.Delete))
		{
			DeleteSelectedObject();
		}
		// cut
		// ctrl + x
		else if (Input.GetKeyUp(KeyCode.X) ||
		         Input.GetKey(KeyCode.LeftControl) && Input.GetKeyUp(KeyCode.X))
		{
			CutSelectedObject();
		}
		// copy
		// ctrl + c
		else if (Input.GetKeyUp(KeyCode.C) ||
		         Input.GetKey(KeyCode.LeftControl) && Input.GetKeyUp(KeyCode.C))
		{
			CopySelectedObject();
		}
		// paste
		// ctrl + v
		else if (Input.GetKeyUp(KeyCode.V) ||
		         Input.GetKey(KeyCode.LeftControl) && Input.GetKeyUp(KeyCode.V))
		{
			PasteSelectedObject();
		}
		// rotate selected tile
		// r
		else if (Input.GetKeyUp(KeyCode.R))
		{
			RotateSelectedObject();
		}

	}
}
