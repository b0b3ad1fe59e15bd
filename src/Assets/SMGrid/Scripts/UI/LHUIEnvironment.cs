/*
 * Environment panel handlers that pass camera reset and camera selection changes on to the main
 * camera.
 */
using UnityEngine;
using System;

public class LHUIEnvironment : MonoBehaviour {

	
	public UIToggle m_CheckBox_Water;

	public UIPopupList m_CameraSelectList;
	public LHCamera m_MainCamera;

	// Background Select
	public UIPopupList m_BGSelectList;
	
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
	
	}
	
	public void OnCameraResetButtonClicked()
	{
		m_MainCamera.ResetNowSelectedCamerasPosition();
	}

	/// <summary>
	/// Enum.Parse throws unless the list value exactly matches an eCameraMode name.
	/// </summary>
	public void OnCameraSelectListValueChange()
	{
		UnityEngine.Debug.Log("Camera : " + m_CameraSelectList.value + "\n");
		// 변경 전, 현재 상태를 저장한다.
		m_MainCamera.SaveNowCameraInfo();
		// 바뀐 값을 인터페이스로 카메라에 전달한다.
		m_MainCamera.ChangeCamera((eCameraMode)Enum.Parse(typeof(eCameraMode), m_CameraSelectList.value));
	}
}
