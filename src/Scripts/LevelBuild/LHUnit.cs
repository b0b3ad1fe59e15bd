/*
 * The base component for board units. It holds an LHUnitInfo describing type, color, facing, move
 * and rotate permissions, blend type and four ray-direction and ray-color slots, plus the unit's
 * grid position. Two save forms copy to and from that info: ToSave carries only the basic fields,
 * while ToSave_V2 also carries the blend type and both arrays. Subclasses specialize
 * MakeUnitOutfit, SetMaterial, RotateToNextDirection and the state check. A swap pairs two units
 * so that both animate toward each other's position and share one completion callback, which fires
 * once both animators report their move is complete.
 */
using UnityEngine;

[System.Serializable]
public class LHUnit : MonoBehaviour 
{
	[System.Serializable]
	public class LHUnitInfo
	{
		public eUnitType 		UnitType;
		public eUnitColor 		UnitColor;
		public eUnitDirection 	UnitDirection;

		public bool	IsMovable;
		public bool IsRotatable = false;

		public eBlendType BlendType;

		/// <summary>
		/// Both arrays have four slots, indexed in parallel; the copy loops take their bound from
		/// RayDirs.Length and use it for MultipleColors and for the other object's arrays too.
		/// </summary>
		public eUnitDirection[] RayDirs = new eUnitDirection[4];
		public eUnitColor[] MultipleColors = new eUnitColor[4];

		/// <summary>
		/// Arrays are copied element by element, so this object keeps its own array instances and
		/// later writes to the source arrays don't reach it.
		/// </summary>
		public void CopyFrom( LHUnitInfo source )
		{
			this.UnitType = source.UnitType;
			this.UnitColor = source.UnitColor;
			this.UnitDirection = source.UnitDirection;

			this.IsMovable = source.IsMovable;
			this.IsRotatable = source.IsRotatable;

			this.BlendType = source.BlendType;

			for( int i=0; i<this.RayDirs.Length; ++i )
			{
				this.RayDirs[i] = source.RayDirs[i];
				this.MultipleColors[i] = source.MultipleColors[i];
			}
			
		}
	}

	/// <summary>
	/// The older save form holds only type, color, facing and the two flags; CopyToUnitInfo leaves
	/// the target's BlendType, RayDirs and MultipleColors untouched.
	/// </summary>
	[System.Serializable]
	public class LHUnitInfo_ToSave
	{
		public eUnitType UnitType;
		public eUnitColor UnitColor;
		public eUnitDirection UnitDirection;
		
		public bool	IsMovable;
		public bool IsRotatable;
		
		/// <summary>
		/// Writes into the passed info object in place.
		/// </summary>
		public void CopyToUnitInfo( ref LHUnitInfo info )
		{
			info.UnitType = this.UnitType;
			info.UnitColor = this.UnitColor;
			info.UnitDirection = this.UnitDirection;
			
			info.IsMovable = this.IsMovable;
			info.IsRotatable = this.IsRotatable;
		}
		
		public void CopyFromUnitInfo( ref LHUnitInfo info )
		{
			this.UnitType = info.UnitType;
			this.UnitColor = info.UnitColor;
			this.UnitDirection = info.UnitDirection;
			
			this.IsMovable = info.IsMovable;
			this.IsRotatable = info.IsRotatable;
		}
	}

	/// <summary>
	/// The full save form mirrors every LHUnitInfo field, so a round trip through it keeps the
	/// blend type and all four ray slots.
	/// </summary>
	[System.Serializable]
	public class LHUnitInfo_ToSave_V2
	{
		public eUnitType UnitType;
		public eUnitColor UnitColor;
		public eUnitDirection UnitDirection;
		
		public bool	IsMovable;
		public bool IsRotatable;

		public eBlendType BlendType;

		public eUnitDirection[] RayDirs = new eUnitDirection[4];
		public eUnitColor[] MultipleColors = new eUnitColor[4];
		
		public void CopyToUnitInfo( ref LHUnitInfo info )
		{
			info.UnitType = this.UnitType;
			info.UnitColor = this.UnitColor;
			info.UnitDirection = this.UnitDirection;
			
			info.IsMovable = this.IsMovable;
			info.IsRotatable = this.IsRotatable;

			info.BlendType = this.BlendType;

			// The bound comes from this object's RayDirs, so a loaded save's arrays and the
			// target's arrays must each hold at least that many entries, or the indexing throws.
			for( int i=0; i<this.RayDirs.Length; ++i )
			{
				info.RayDirs[i] = this.RayDirs[i];
				info.MultipleColors[i] = this.MultipleColors[i];
			}
		}
		
		public void CopyFromUnitInfo( ref LHUnitInfo info )
		{
			this.UnitType = info.UnitType;
			this.UnitColor = info.UnitColor;
			this.UnitDirection = info.UnitDirection;
			
			this.IsMovable = info.IsMovable;
			this.IsRotatable = info.IsRotatable;

			this.BlendType = info.BlendType;
			for( int i=0; i<this.RayDirs.Length; ++i )
			{
				this.RayDirs[i] = info.RayDirs[i];
				this.MultipleColors[i] = info.MultipleColors[i];
			}
		}
	}

	//-------------------------------------
	[SerializeField]
	public		LHUnitInfo		UnitInfo	=	new LHUnitInfo();
	/// <summary>
	/// Starts at 0 from the constructor.
	/// </summary>
	public		int				UniqueIndex;

	public		LHPoint2D		PosInGrid	=	new LHPoint2D();

	/// <summary>
	/// Written by both SetSelected variants; the editor variant sets it without playing any
	/// animation.
	/// </summary>
	bool m_IsSelected;

	public GameObject CantMoveBoxInGame;
	public GameObject BlackBase;
	public GameObject GhostForMove;

	public GameObject ____________________d;


	/// <summary>
	/// Marks a newly created unit as empty (type None) with index 0.
	/// </summary>
	public LHUnit()
	{
		UniqueIndex = 0;
		UnitInfo.UnitType = eUnitType.None;
	}

	//--------------------------------------------------------
	private LHUnitAnimator UnitAnimator;


	/// <summary>
	/// The cached LHUnitAnimator is used by SetSelected, SwapAnimation and OnSwapComplete, so
	/// overrides of Awake must call base.Awake, as the subclasses shown here do.
	/// </summary>
	protected virtual void Awake()
	{
		UnitAnimator = GetComponent<LHUnitAnimator>();
	}


	public virtual void MakeUnitOutfit()
	{
		;
	}

	/// <summary>
	/// A unit counts as selectable when it may move or rotate, and a ColorChange unit counts even
	/// when both flags are false.
	/// </summary>
	public  bool IsSelectable()
	{
		if( UnitInfo.IsMovable  || UnitInfo.IsRotatable 
				|| UnitInfo.UnitType == eUnitType.ColorChange )
		{
			return true;
		}

		return false;
	}

	public bool IsDisable()
	{
		if( UnitInfo.UnitType == eUnitType.Disabled )
			return true;
		else
			return false;
	}

	public bool CanSwitch()
	{
		return UnitInfo.IsMovable;
	}
	public bool CanRotate()
	{
		return UnitInfo.IsRotatable;
	}

	/// <summary>
	/// The two markers are opposites: the cant-move box shows for fixed units and the black base
	/// for movable ones. Each is skipped when not assigned.
	/// </summary>
	public virtual void SetMovable( bool isMovable )
	{
		// Make CantMove Box active / in active
		if( CantMoveBoxInGame )
			CantMoveBoxInGame.SetActive( ! isMovable );

		if( BlackBase )
			BlackBase.SetActive( isMovable );
	}

	public void SetColor( eUnitColor color )
	{
		UnitInfo.UnitColor = color;
	}

	public virtual void SetMaterial()
	{

	}

	public void SetSelected( bool isSelected )
	{
		m_IsSelected = isSelected;

		if( isSelected )
		{
			UnitAnimator.SelectAndHover();
		}
		else
		{
			UnitAnimator.DeselectAndIdle();
		}
	}

	public void SetSelected_Editor( bool isSelected )
	{
		m_IsSelected = isSelected;
	}

	public void SetPicking( bool isPicking )
	{

	}

	/// <summary>
	/// Steps the facing and wraps from End back to Left, but changes no visuals; subclasses call
	/// MakeUnitOutfit after it when the look depends on the facing.
	/// </summary>
	public virtual void RotateToNextDirection()
	{
		UnitInfo.UnitDirection++;

		if( UnitInfo.UnitDirection == eUnitDirection.End )
		{
			UnitInfo.UnitDirection = eUnitDirection.Left;
		}
	}



	//--------------------------------------------------------
	public virtual bool CheckState( LHGridPreFab grid )
	{
		return true;
	}

	/// <summary>
	/// By default a unit takes no part in checks, and CheckState passes for any grid; subclasses
	/// override both.
	/// </summary>
	public virtual bool IsCheckable()
	{
		return false;
	}

	//--------------------------------------------------------
	// Animations
	//--------------------------------------------------------
	private LHUnit AnotherSwapUnit;
	/// <summary>
	/// The same callback instance is given to both partners in SwapAnimation.
	/// </summary>
	private System.Action OnSwapCompleteCallback;
	/// <summary>
	/// Links the two units to each other and starts each animator moving to the other's local
	/// position. Both positions are read before either unit moves, and SwapAnimation must run
	/// before OnSwapComplete, which dereferences the partner.
	/// </summary>
	public void SwapAnimation( LHUnit AnotherUnit, System.Action callback )
	{
		AnotherSwapUnit = AnotherUnit;
		AnotherSwapUnit.AnotherSwapUnit = this;
		UnitAnimator.Swap( AnotherUnit.transform.localPosition );
		AnotherUnit.UnitAnimator.Swap( this.transform.localPosition );

		OnSwapCompleteCallback = callback;
		AnotherUnit.OnSwapCompleteCallback = callback;
	}

	/// <summary>
	/// Marks this unit's move as complete and then checks both partners. Only when both animators
	/// report completion does it run the callback and return both to standby. For example, if A
	/// finishes first, nothing fires; when B finishes, both are complete and the callback runs from
	/// B's call.
	/// </summary>
	public void OnSwapComplete()
	{
		UnitAnimator.OnMoveComplete();

		if( OnSwapCompleteCallback != null && UnitAnimator.IsMovingComplete() 
		   		&& AnotherSwapUnit.UnitAnimator.IsMovingComplete() )
		{
			OnSwapCompleteCallback();
			UnitAnimator.ReturnStandBy();
			AnotherSwapUnit.UnitAnimator.ReturnStandBy();
		}

	}


	//--------------------------------------------------------
	public void ShowGhost( bool flag )
	{
		if( GhostForMove )
		{
			// The ghost is shown only when requested and the unit is movable; otherwise it is
			// hidden. Nothing happens if no ghost is assigned.
			if( UnitInfo.IsMovable && flag )
			{
				GhostForMove.SetActive( true );
			}
			else
			{
				GhostForMove.SetActive( false );
			}
		}
	}




}
