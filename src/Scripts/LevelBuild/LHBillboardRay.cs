/*
 * Stores the start and end points, width and material of a ray drawn as a billboard; SetUpRay
 * takes the same three geometry values as parameters.
 */
using UnityEngine;

public class LHBillboardRay : MonoBehaviour 
{
	public Vector3		StartPos;
	public Vector3		EndPos;

	public float 		Width;
	public Material		RayMaterial;


	public void SetUpRay( Vector3 startPos, Vector3 endPos, float width )
	{

	}


}
