/// <summary>
/// The four camera views, in the same order as the camera popup, followed by Max.
/// </summary>
public enum eCameraMode
{
	Perspective,
	Top,
	Quarter,
	InGameIso,
	Max,
}
