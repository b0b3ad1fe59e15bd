/*
 * These classes hold a camera's mode, position, rotation and orthographic settings. The second
 * class mirrors them as plain floats and is marked serializable for saving. CopyFrom splits the
 * Vector3 and Quaternion into separate components, and CopyTo writes them back into an existing
 * instance field by field.
 */
using UnityEngine;

public class LHCameraInfo {
	public eCameraMode CameraMode;
	[SerializeField]
	public Vector3 Position = Vector3.zero;
	public Quaternion Rotation = Quaternion.identity;
	public bool IsOrthographic;

	public float OrthographicSize = 3;

	public LHCameraInfo() {
		CameraMode = eCameraMode.Perspective;
		Position = Vector3.zero;
		Rotation = Quaternion.identity;
		IsOrthographic = false;
		OrthographicSize = 3;
	}

	/// <summary>
	/// Copies every field from info. Vector3 and Quaternion are structs, so the new instance shares
	/// no state with the source.
	/// </summary>
	public LHCameraInfo(LHCameraInfo info) {
		CameraMode = info.CameraMode;
		Position = info.Position;
		Rotation = info.Rotation;
		IsOrthographic = info.IsOrthographic;
		OrthographicSize = info.OrthographicSize;
	}
}

[System.Serializable]
public class LHCameraInfo_ToSave {
	public eCameraMode CameraMode;
	public float PosX; public float PosY; public float PosZ;
	public float RotW; public float RotX; public float RotY; public float RotZ;
	public bool IsOrthographic;
	public float OrthographicSize = 3;

	public LHCameraInfo_ToSave() {
	}

	public void CopyFrom(LHCameraInfo info) {
		CameraMode = info.CameraMode;
		PosX = info.Position.x; PosY = info.Position.y; PosZ = info.Position.z;
		RotW = info.Rotation.w; RotX = info.Rotation.x; RotY = info.Rotation.y; RotZ = info.Rotation.z;
		IsOrthographic = info.IsOrthographic;
		OrthographicSize = info.OrthographicSize;
	}

	/// <summary>
	/// Writes into the given instance rather than creating a new one, so info must be non-null. The
	/// quaternion components are restored exactly as saved, without normalizing.
	/// </summary>
	public void CopyTo(ref LHCameraInfo info) {
		info.CameraMode = CameraMode;
		info.Position.x = PosX; info.Position.y = PosY; info.Position.z = PosZ;
		info.Rotation.w = RotW; info.Rotation.x = RotX; info.Rotation.y = RotY; info.Rotation.z = RotZ;
		info.IsOrthographic = IsOrthographic;
		info.OrthographicSize = OrthographicSize;
	}
}
