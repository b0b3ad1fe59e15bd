/*
 * Stretches this object to fill an orthographic view: height is twice the size, width is height
 * times the screen aspect ratio.
 */
using UnityEngine;

public class LHBGSpace : MonoBehaviour
{
	public void SetRatio(float orthographicSize)
	{
		float ratio = (float)Screen.width / (float)Screen.height;
		float verticalScale = orthographicSize * 2;
		float horizonalScale = verticalScale * ratio;

		transform.localScale = new Vector3(horizonalScale, verticalScale, 1);
	}
}
