/*
 * Drives a Unity camera from keyboard, mouse and gamepad input, and switches it between stored
 * poses, one per mode. Awake fills two dictionaries with one LHCameraInfo per mode: m_Cameraz
 * holds the live, editable settings and m_CamerazOriginal holds separate copies used to reset
 * them. Each frame, Update picks the input handlers by m_NowMode and only then sets m_MoveSpeed
 * from Left Shift, so movement uses the speed chosen on the previous frame. All movement and
 * rotation is scaled by GetDeltaTime, which caps frame time at 0.01 seconds. ChangeCamera applies
 * a stored mode to the transform and the Camera component, and scales the InGameIso orthographic
 * size on narrow screens.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 게임 뷰 안에서 다음과 같은 조작을 할 수 있게 하는 클래스이다
/// (LHCamera - General camera 에서는 카메라의 기본적인 조작을 다룬다)
/// 1.	키보드조작으로 카메라 이동 회전이 가능해야 한다
/// 2.	카메라 모드 변경이 가능해야 한다
/// 3.	각 모드(Zoom out, Isometric) 에서 마우스휠조작으로 줌이 가능하다
/// 4.	Zoom out 에서 오른쪽마우스조작으로 회전이 가능
///		크로스에디터 상에서 각도 제한은 -30 ~ -123 도로 되어있기 때문에
///		너무많이회전하지 못하게 막는 옵션도 필요하다 : Artist Requirement
/// 5.	WASD 키보드조작으로 좌우상하 움직인다
/// 6.	Q,E 는 월드직교 상대로 상,하
/// 7.	F,H 는 좌우 회전
/// 8.	T,G 는 상하 회전
/// 
/// InGame Cam 사이즈 조절안됨 - 조작을 막아둠
/// </summary>

public class LHCamera : MonoBehaviour
{
	//Variables
	private Vector3 m_mousePosPrev;
	/// <summary>
	/// Previous minus current position, so moving the mouse 10 pixels to the right gives x = -10.
	/// </summary>
	private Vector3 m_mousePosDelta;
	/// <summary>
	/// Units per second, overwritten every frame by Process_LeftShiftSpeedUp with the basic or fast
	/// speed.
	/// </summary>
	public float m_MoveSpeed;
	public float m_RotationSpeed;

	public float m_BasicMoveSpeed;
	public float m_FastMoveSpeed;

	/// <summary>
	/// Scales the scroll axis before zooming: a scroll of 0.1 becomes 50, which Move_Forward turns
	/// into 50 * 20 * 0.01 = 10 units.
	/// </summary>
	public float m_WheelMoveFactor;

	/// <summary>
	/// Selects the input handlers in Update, and the entry that SaveNowCameraInfo and
	/// ResetNowSelectedCamerasPosition write to; set by ChangeCamera.
	/// </summary>
	public eCameraMode m_NowMode;

	//다른 쪽에서 키 이벤트를 별도로 처리하고 있는 경우 사용하는 변수
	public bool m_DisableMove;

	/// <summary>
	/// ChangeCamera uses this in both of its branches, so it must be assigned before any mode
	/// change.
	/// </summary>
	public LHBGSpace BGImage;

	/// <summary>
	/// Live per-mode settings. Lookups use the indexer, so a mode that Awake did not add throws
	/// KeyNotFoundException.
	/// </summary>
	public Dictionary<eCameraMode, LHCameraInfo> m_Cameraz = new Dictionary<eCameraMode, LHCameraInfo>();
	/// <summary>
	/// Separate LHCameraInfo objects made with the copy constructor, so that edits to m_Cameraz
	/// entries leave these untouched.
	/// </summary>
	public Dictionary<eCameraMode, LHCameraInfo> m_CamerazOriginal = new Dictionary<eCameraMode, LHCameraInfo>();

	/// <summary>
	/// When true, Process_RightMouseClickRotation clamps the pitch after each rotation.
	/// </summary>
	public bool		m_CameraYAngleLimit = true;
	public float	m_YLimitMin = -60f;
	public float	m_YLimitMax = 60f;

	/// <summary>
	/// Multiplier for the InGameIso orthographic size, used only when the aspect ratio is below
	/// 1.7. A value of 0 is reset to 1.
	/// </summary>
	public float FactorToTablet = 1f;

	/// <summary>
	/// Overwrites any Inspector values of the speed fields. Perspective and Quarter take the
	/// transform's pose at Awake time, while Top and InGameIso use fixed poses.
	/// </summary>
	private void Awake()
	{
		m_BasicMoveSpeed = 20f;
		m_FastMoveSpeed = 50f;
		m_WheelMoveFactor = 500f;
		m_MoveSpeed = m_BasicMoveSpeed;
		m_RotationSpeed = 10f;

		//Init with default camera Info	
		LHCameraInfo info_perspective = new LHCameraInfo();
		info_perspective.CameraMode = eCameraMode.Perspective;
		info_perspective.Position = transform.position;
		info_perspective.Rotation = transform.rotation;
		info_perspective.IsOrthographic = false;
		info_perspective.OrthographicSize = 0f;		
		m_Cameraz.Add(info_perspective.CameraMode, info_perspective);
		m_CamerazOriginal.Add(info_perspective.CameraMode, new LHCameraInfo(info_perspective));

		LHCameraInfo info_top = new LHCameraInfo();
		info_top.CameraMode = eCameraMode.Top;
		info_top.Position = new Vector3(5f, 8f, 5f);
		info_top.Rotation = Quaternion.Euler(90f, 0f, 0f);
		info_top.IsOrthographic = true;
		info_top.OrthographicSize = 6f;		
		m_Cameraz.Add(info_top.CameraMode, info_top);
		m_CamerazOriginal.Add(info_top.CameraMode, new LHCameraInfo(info_top));

		LHCameraInfo info_quarter = new LHCameraInfo();
		info_quarter.CameraMode = eCameraMode.Quarter;
		info_quarter.Position = transform.position;
		info_quarter.Rotation = transform.rotation;
		info_quarter.IsOrthographic = true;
		info_quarter.OrthographicSize = 6f;		
		m_Cameraz.Add(info_quarter.CameraMode, info_quarter);
		m_CamerazOriginal.Add(info_quarter.CameraMode, new LHCameraInfo(info_quarter));

		LHCameraInfo info_ingameiso = new LHCameraInfo();
		info_ingameiso.CameraMode = eCameraMode.InGameIso;
		info_ingameiso.Position = new Vector3(1f, 6f, 1f);
		info_ingameiso.Rotation = Quaternion.Euler(45f, 45f, 0f);
		info_ingameiso.IsOrthographic = true;
		info_ingameiso.OrthographicSize = 5f;		
		m_Cameraz.Add(info_ingameiso.CameraMode, info_ingameiso);
		m_CamerazOriginal.Add(info_ingameiso.CameraMode, new LHCameraInfo(info_ingameiso));

	}

	/// <summary>
	/// The early return also skips the Shift check, so m_MoveSpeed keeps its last value while input
	/// is disabled. InGameIso has no case, so in that mode only the speed update runs.
	/// </summary>
	void Update()
	{
		if (m_DisableMove)
			return;

		switch(m_NowMode)
		{
			case eCameraMode.Perspective:
				Process_FreeFly();
				Process_RightMouseClickRotation();
				Process_MouseWheelZoom();
				break;

			case eCameraMode.Top:
				Process_Top();
				Process_MouseWheelZoomIso();
				break;

			case eCameraMode.Quarter:
				Process_FreeFly();
				Process_RightMouseClickRotation();
				Process_MouseWheelZoomIso();
				break;

		}

		Process_LeftShiftSpeedUp();
	}

	private void Process_FreeFly()
	{
		//Move_Forward
		if (Input.GetKey(KeyCode.W))
			Move_Forward(1f);

		// Opposing keys are handled independently, so holding both W and S cancels out.
		if (Input.GetKey(KeyCode.S))
			Move_Forward(-1f);

		//Move_Left
		if (Input.GetKey(KeyCode.A))
			Move_Left();

		//Move_Right
		if (Input.GetKey(KeyCode.D))
			Move_Right();

		//Move_WorldDown
		if (Input.GetKey(KeyCode.Q))
			Move_WorldDown();

		//Move_WorldUp
		if (Input.GetKey(KeyCode.E))
			Move_WorldUp();

		//Rotate Left Right
		if (Input.GetKey(KeyCode.F))
			RotateLeftRight(-1f);
		// F and H yaw around the world up axis, so the horizon stays level.
		if (Input.GetKey(KeyCode.H))
			RotateLeftRight(1f);

		//Rotate Up Down
		if (Input.GetKey(KeyCode.T))
			RotateX(-1f);
		if (Input.GetKey(KeyCode.G))
			RotateX(1f);

		//Xbox Pad control
		float axisV = Input.GetAxis("Vertical");
		// Left stick input is doubled: a full deflection of 1 moves at twice the keyboard rate.
		// Values within 0.01 of zero are ignored as dead zone.
		float axisH = Input.GetAxis("Horizontal");
		if (Mathf.Abs(axisV) > 0.01f)
			Move_Forward(axisV * 2f);

		if (Mathf.Abs(axisH) > 0.01f)
			Move_SideStep(axisH * 2f);

		float axisTriggers = Input.GetAxis("XboxPadTrigger");
		if( Mathf.Abs(axisTriggers) > 0.1f )
		{
		}
		
		// The right stick uses a larger 0.1 dead zone and the same doubling for yaw and pitch.
		float axis2 = Input.GetAxis("XboxPadRightAxis");
		if( Mathf.Abs(axis2) > 0.1f )
		{
			RotateLeftRight(axis2 * 2f);
		}

		float axis3 = Input.GetAxis("XboxPadRightAxis2");
		if( Mathf.Abs(axis3) > 0.1f )
		{
			RotateX(axis3 * 2f);
		}
	}

	//Top View
	private void Process_Top()
	{
		//Move_Up
		if (Input.GetKey(KeyCode.W))
			Move_SelfDown();

		//Move_SelfDown
		if (Input.GetKey(KeyCode.S))
			Move_SelfUp();

		//Move_Left
		if (Input.GetKey(KeyCode.A))
			Move_Left();

		//Move_Right
		if (Input.GetKey(KeyCode.D))
			Move_Right();

		//Move_WorldDown
		if (Input.GetKey(KeyCode.Q))
			Move_WorldDown();

		//Move_WorldUp
		if (Input.GetKey(KeyCode.E))
			Move_WorldUp();
	}

	/// <summary>
	/// Like Process_Top: W calls Move_SelfDown, which adds transform.up, so W moves along the
	/// camera's own up vector.
	/// </summary>
	private void Process_Left()
	{
		//Move_Up
		if (Input.GetKey(KeyCode.W))
			Move_SelfDown();

		//Move_SelfDown
		if (Input.GetKey(KeyCode.S))
			Move_SelfUp();

		//Move_Left
		if (Input.GetKey(KeyCode.A))
			Move_Left();

		//Move_Right
		if (Input.GetKey(KeyCode.D))
			Move_Right();

		//Move_WorldDown
		if (Input.GetKey(KeyCode.Q))
			Move_WorldDown();

		//Move_WorldUp
		if (Input.GetKey(KeyCode.E))
			Move_WorldUp();
	}

	private void Process_Front()
	{
		//Move_Up
		if (Input.GetKey(KeyCode.W))
			Move_SelfDown();

		//Move_SelfDown
		if (Input.GetKey(KeyCode.S))
			Move_SelfUp();

		//Move_Left
		if (Input.GetKey(KeyCode.A))
			Move_Left();

		//Move_Right
		if (Input.GetKey(KeyCode.D))
			Move_Right();

		//Move_WorldDown
		if (Input.GetKey(KeyCode.Q))
			Move_WorldDown();

		//Move_WorldUp
		if (Input.GetKey(KeyCode.E))
			Move_WorldUp();
	}

	/// <summary>
	/// The delta is updated every frame even when the button is up, so a fresh press does not jump
	/// by the distance the mouse travelled meanwhile.
	/// </summary>
	private void Process_RightMouseClickRotation()
	{
		Vector3 mousePosCur = Input.mousePosition;
		m_mousePosDelta = m_mousePosPrev - mousePosCur;
		m_mousePosPrev = mousePosCur;

		if (Input.GetMouseButton(1))
		{
			// Moving right 10 px gives delta.x = -10, so yaw is +10 * 10 * 0.01 = +1 degree.
			// Moving up 10 px pitches by -1 degree about the local right axis.
			RotateLeftRight(-m_mousePosDelta.x);
			RotateX(m_mousePosDelta.y);
		}

		//Check rotation angle limit
		//Zoom out 의 경우는 -30 ~ -123 도이므로, 상하 회전 각도를 제한해준다
		//Artist requirement
		//Limit 90~340 degree
		if (m_CameraYAngleLimit)
		{
			// Pitch readings between 90 and 340 degrees are snapped to 340, which is 20 degrees
			// above horizontal. For example, 300 becomes 340, while 30 (looking down) is kept. Yaw
			// and roll are carried over unchanged.
			if (90f < transform.rotation.eulerAngles.x)
			{
				if (transform.rotation.eulerAngles.x < 340f)
				{
					Quaternion	tempAngle = Quaternion.Euler(340f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
					transform.rotation = tempAngle;
				}
			}		
		}
	}

	private void Process_MouseWheelZoom()
	{
		float axis = Input.GetAxis("Mouse ScrollWheel");
		if (axis != 0)
		{
			Move_Forward(axis * m_WheelMoveFactor);
		}
	}

	/// <summary>
	/// ResizeIso subtracts, so scrolling up makes the orthographic size smaller and zooms in.
	/// </summary>
	private void Process_MouseWheelZoomIso()
	{
		float axis = Input.GetAxis("Mouse ScrollWheel");
		if (axis != 0)
		{
			ResizeIso(axis * m_WheelMoveFactor);
		}
	}

	/// <summary>
	/// Runs after the mode handlers in Update, so its result first applies on the next frame.
	/// </summary>
	private void Process_LeftShiftSpeedUp()
	{
		if (Input.GetKey(KeyCode.LeftShift))
		{
			m_MoveSpeed = m_FastMoveSpeed;
		}
		else
		{
			m_MoveSpeed = m_BasicMoveSpeed;
		}
	}

	/// <summary>
	/// Value is a signed multiplier: at speed 20, a capped dt of 0.01 and value 1, the camera moves
	/// 0.2 units along its facing.
	/// </summary>
	public void Move_Forward(float value)
	{
		Vector3 move = transform.forward * m_MoveSpeed * GetDeltaTime() * value;
		transform.localPosition += move;
	}

	public void Move_Backward()
	{
		Vector3 move = transform.forward * m_MoveSpeed * GetDeltaTime();
		transform.localPosition -= move;
	}

	/// <summary>
	/// Uses world up regardless of camera orientation, so Q and E change height even when the
	/// camera is pitched.
	/// </summary>
	public void Move_WorldUp()
	{
		Vector3 move = Vector3.up * m_MoveSpeed * GetDeltaTime();
		transform.localPosition += move;
	}

	public void Move_WorldDown()
	{
		Vector3 move = Vector3.up * m_MoveSpeed * GetDeltaTime();
		transform.localPosition -= move;
	}

	public void Move_Left()
	{
		Vector3 move = transform.right * m_MoveSpeed * GetDeltaTime();
		transform.localPosition -= move;
	}

	public void Move_Right()
	{
		Vector3 move = transform.right * m_MoveSpeed * GetDeltaTime();
		transform.localPosition += move;
	}

	public void Move_SideStep(float value)
	{
		Vector3 move = transform.right * m_MoveSpeed * GetDeltaTime() * value;
		transform.localPosition += move;
	}

	/// <summary>
	/// Subtracts the camera's up vector, which moves the camera down its own up axis. Move_SelfDown
	/// does the opposite.
	/// </summary>
	public void Move_SelfUp()
	{
		Vector3 move = transform.up * m_MoveSpeed * GetDeltaTime();
		transform.localPosition -= move;
	}

	public void Move_SelfDown()
	{
		Vector3 move = transform.up * m_MoveSpeed * GetDeltaTime();
		transform.localPosition += move;
	}

	public void RotateLeftRight(float value)
	{
		transform.Rotate(Vector3.up, m_RotationSpeed * GetDeltaTime() * value, Space.World);
	}

	/// <summary>
	/// Pitch is applied in local space, unlike the world-space yaw above.
	/// </summary>
	public void RotateX(float value)
	{
		transform.Rotate(Vector3.right, m_RotationSpeed * GetDeltaTime() * value, Space.Self);
	}

	/// <summary>
	/// A scaled scroll of 50 with dt 0.01 shrinks the size by 0.5.
	/// </summary>
	public void ResizeIso(float value)
	{
		GetComponent<Camera>().orthographicSize -= value * GetDeltaTime();
	}

	/// <summary>
	/// The Count check only returns early before Awake has filled the dictionary. Position,
	/// rotation and projection come from the stored entry. For InGameIso, the final size (after the
	/// tablet factor) is also passed to the background; every other mode hides it.
	/// </summary>
	public void ChangeCamera(eCameraMode mode)
	{
		if (m_Cameraz.Count == 0)
			return;

		m_NowMode = mode;

		transform.position = m_Cameraz[mode].Position;
		transform.rotation = m_Cameraz[mode].Rotation;
		GetComponent<Camera>().orthographic = m_Cameraz[mode].IsOrthographic;

		if (mode == eCameraMode.InGameIso)
		{
			GetComponent<Camera>().orthographicSize = m_Cameraz[mode].OrthographicSize * GetTabletZoomFactor();

			BGImage.gameObject.SetActive(true);
			BGImage.SetRatio(GetComponent<Camera>().orthographicSize);
		}
		else
		{
			GetComponent<Camera>().orthographicSize = m_Cameraz[mode].OrthographicSize;

			BGImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores only the pose, not the projection or size, so returning to this mode through
	/// ChangeCamera restores where the user left it.
	/// </summary>
	public void SaveNowCameraInfo()
	{
		if (m_Cameraz.Count == 0)
			return;

		m_Cameraz[m_NowMode].Position = transform.position;
		m_Cameraz[m_NowMode].Rotation = transform.rotation;
	}

	/// <summary>
	/// Returns the stored object itself, so changes the caller makes alter this mode's settings.
	/// </summary>
	public LHCameraInfo GetCameraInfo(eCameraMode mode)
	{
		return m_Cameraz[mode];
	}

	/// <summary>
	/// Restores only position and rotation from the originals. Orthographic size and projection
	/// stay as they are.
	/// </summary>
	public void ResetNowSelectedCamerasPosition()
	{
		if (m_Cameraz.Count == 0)
			return;

		m_Cameraz[m_NowMode].Position = m_CamerazOriginal[m_NowMode].Position;
		m_Cameraz[m_NowMode].Rotation = m_CamerazOriginal[m_NowMode].Rotation;

		transform.position = m_Cameraz[m_NowMode].Position;
		transform.rotation = m_Cameraz[m_NowMode].Rotation;
	}

	/// <summary>
	/// Capping slows motion at low frame rates: at 30 fps the real dt is about 0.033, but 0.01 is
	/// used, so speed 20 covers 20 * 0.01 * 30 = 6 units per second.
	/// </summary>
	float GetDeltaTime()
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime > 0.01f)
			deltaTime = 0.01f;

		return deltaTime;
	}

	/// <summary>
	/// Switching through ChangeCamera applies the tablet factor on top of the size stored here.
	/// </summary>
	public void SetInGameCameraZoom(float orthographicSize)
	{
		m_Cameraz[eCameraMode.InGameIso].OrthographicSize = orthographicSize;
		ChangeCamera(eCameraMode.InGameIso);
	}

	/// <summary>
	/// Stores a copy, so later edits to the caller's object do not reach the camera.
	/// </summary>
	public void SetInGameCamera(LHCameraInfo info)
	{
		m_Cameraz[eCameraMode.InGameIso] = new LHCameraInfo(info);
		ChangeCamera(eCameraMode.InGameIso);
	}

	/// <summary>
	/// Writes the current camera state into the InGameIso entry whatever the current mode is.
	/// </summary>
	public void SaveNowCameraInfoToInGameCamera()
	{
		m_Cameraz[eCameraMode.InGameIso].Position = transform.position;
		m_Cameraz[eCameraMode.InGameIso].Rotation = transform.rotation;
		m_Cameraz[eCameraMode.InGameIso].IsOrthographic = GetComponent<Camera>().orthographic;
		m_Cameraz[eCameraMode.InGameIso].OrthographicSize = GetComponent<Camera>().orthographicSize;
	}

	/// <summary>
	/// 1920x1080 gives about 1.78 and 2048x1536 gives about 1.33. A zero height falls back to 1.77
	/// to avoid dividing by zero.
	/// </summary>
	float Calc_ScreenRatio()
	{
		float w = Screen.width;
		float h = Screen.height;
		if (h != 0)
			return w / h;
		
		return 1.77f;
	}

	/// <summary>
	/// A 4:3 screen (1.33) returns FactorToTablet; a 16:9 screen (1.78) returns 1. A zero factor is
	/// permanently replaced by 1.
	/// </summary>
	float GetTabletZoomFactor()
	{
		if (FactorToTablet == 0f)
			FactorToTablet = 1f;

		if (Calc_ScreenRatio() < 1.7f)
			return FactorToTablet;
		
		return 1f;
	}

}
