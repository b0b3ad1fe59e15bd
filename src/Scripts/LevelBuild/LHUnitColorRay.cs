/*
 * A unit that emits colored rays in the directions stored in its four ray slots. The outfit shows
 * one arrow per active direction, and rotating turns the facing and every ray direction one step
 * together. The LHColorRay children are driven from outside: ResetRays clears their paths, cells
 * are added to each ray, SetColorToRays assigns colors, and SetUpRays draws the lines.
 */
using UnityEngine;

public class LHUnitColorRay : LHUnit 
{
	public GameObject ObjectForColor;

	/// <summary>
	/// Arrow order is Top, Left, Right, Bottom at indices 0 to 3, the same order as the editor's
	/// four ray check boxes; the array needs at least four entries.
	/// </summary>
	public GameObject[] ColorSpreadDirArrow ;


	public LHColorRay[]	Rays;


	public override void SetMaterial()
	{
		if( ObjectForColor )
		{
			ObjectForColor.GetComponent<Renderer>().material = LHUnitMaterialManager_Texture.Instance.GetMaterial( UnitInfo.UnitColor );
		}
	}

	public override void MakeUnitOutfit()
	{
		base.MakeUnitOutfit();
		SetColorDirArrow();
	}

	void SetColorDirArrow()
	{
		// Every arrow is hidden first, so a direction removed by rotation or editing loses its
		// arrow. A direction repeated in several slots lights the same arrow, and None slots light
		// none.
		ColorSpreadDirArrow[0].SetActive( false );
		ColorSpreadDirArrow[1].SetActive( false );
		ColorSpreadDirArrow[2].SetActive( false );
		ColorSpreadDirArrow[3].SetActive( false );

		for( int i=0; i<UnitInfo.RayDirs.Length; ++i )
		{
			switch( UnitInfo.RayDirs[i] )
			{
			case eUnitDirection.Top:
				ColorSpreadDirArrow[0].SetActive( true );
				break;
			case eUnitDirection.Right:
				ColorSpreadDirArrow[2].SetActive( true );
				break;
			case eUnitDirection.Bottom:
				ColorSpreadDirArrow[3].SetActive( true );
				break;
			case eUnitDirection.Left:
				ColorSpreadDirArrow[1].SetActive( true );
				break;
			default: break;
			}
		}
	}

	public override void RotateToNextDirection()
	{
		base.RotateToNextDirection();

		// Each slot moves one step along Top, Right, Bottom, Left and back to Top, while None
		// slots stay None: for example, {Top, None, Right, None} becomes {Right, None, Bottom,
		// None}.
		for( int i=0; i<UnitInfo.RayDirs.Length; ++i )
		{
			switch( UnitInfo.RayDirs[i] )
			{
			case eUnitDirection.Top:
				UnitInfo.RayDirs[i] = eUnitDirection.Right; break;
			case eUnitDirection.Right:
				UnitInfo.RayDirs[i] = eUnitDirection.Bottom; break;
			case eUnitDirection.Bottom:
				UnitInfo.RayDirs[i] = eUnitDirection.Left; break;
			case eUnitDirection.Left:
				UnitInfo.RayDirs[i] = eUnitDirection.Top; break;

			}
		}

		MakeUnitOutfit();
	}



	public void ResetRays()
	{
		foreach( LHColorRay ray in Rays )
		{
			ray.Reset();
		}		
	}

	public void SetUpRays()
	{
		foreach( LHColorRay ray in Rays )
		{
			ray.SetUpLines();
		}
	}

	public void SetColorToRays()
	{
		foreach( LHColorRay ray in Rays )
		{
			ray.SetColor( UnitInfo.UnitColor );
		}
	}

	/// <summary>
	/// rayIndex must be a valid index into Rays.
	/// </summary>
	public void SetColorToRays( int rayIndex, eUnitColor rayColor )
	{
		Rays[rayIndex].SetColor( rayColor );
	}
	
}
