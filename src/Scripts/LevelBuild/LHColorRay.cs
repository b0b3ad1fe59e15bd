/*
 * Collects the grid cells a colored ray passes through and draws them as one LineRenderer polyline
 * in a single color. The expected order is Reset, then AddPosInGrid for each cell in path order,
 * then SetColor, then SetUpLines, which builds the line from the collected cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class LHColorRay : MonoBehaviour 
{
	public List<LHPoint2D>	RayPosInGrid;
	public eUnitColor		RayColor;

	public LineRenderer		ColorRays;
	public List<ParticleSystem>	Sparks;
	public ParticleSystem	EndSpark;


	public void Reset()
	{
		RayPosInGrid.Clear();
	}

	public void AddPosInGrid( LHPoint2D posInGrid )
	{
		RayPosInGrid.Add( posInGrid );
	}

	public void AddPosInGrid( int x, int y )
	{
		RayPosInGrid.Add( new LHPoint2D( x, y ) );
	}

	public void SetColor( eUnitColor color )
	{
		RayColor = color;
	}

	public void SetUpLines()
	{
		// The vertex count is set first so that each SetPosition index below is in range; an empty
		// list gives a line with no vertices.
		ColorRays.positionCount = RayPosInGrid.Count;
		ColorRays.startColor = LHUnitMaterialManager_Texture.ConvertEnumToColor( RayColor );
		ColorRays.endColor = LHUnitMaterialManager_Texture.ConvertEnumToColor( RayColor );

		for( int i=0; i<RayPosInGrid.Count; i++ )
		{
			// Each cell maps to its center at a fixed height, and grid y becomes world z: for
			// example, cell (2,3) becomes (2.5, 0.65, 3.5).
			ColorRays.SetPosition( i, new Vector3( RayPosInGrid[i].x + 0.5f, 0.65f, RayPosInGrid[i].y + 0.5f ) );
		}
	}
}
