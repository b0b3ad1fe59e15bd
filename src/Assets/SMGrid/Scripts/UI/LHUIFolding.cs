/*
 * Slides a panel by shifting its anchor offsets. Awake records the four original offsets. Fold
 * either subtracts m_SlideValue from one axis pair to show the panel, or restores the recorded
 * offsets to fold it. OnClick toggles between the two states.
 */
using UnityEngine;


public enum eUIFolidingState
{
	FoldingIn,
	ShowOut
};

public enum eUIFlodingDirection
{
	Vertical, // 상하 접기 => Anchor를 상/하단 폭 변경하기
	Horizontal // 좌우 접기 => Anchor를 좌/우측 폭 변경하기
};

public class LHUIFolding : MonoBehaviour
{
	public UISprite m_Anchor;

	[SerializeField]
	private eUIFolidingState State = eUIFolidingState.FoldingIn;
	
	public int	m_SlideValue;
	
	public eUIFlodingDirection	m_FoldingDirection;
	public GameObject			m_Parent;

	int m_Top;
	int m_Left;
	int m_Right;
	int m_Bottom;

	/// <summary>
	/// Awake captures the folded-in positions, and both Fold branches compute from these stored
	/// values rather than the current anchors, so repeated ShowOut calls do not add up.
	/// </summary>
	void Awake()
	{
		m_Top = m_Anchor.topAnchor.absolute;
		m_Left = m_Anchor.leftAnchor.absolute;
		m_Right = m_Anchor.rightAnchor.absolute;
		m_Bottom = m_Anchor.bottomAnchor.absolute;
	}

	void Start () {}

	#region Onclick
	public void OnClick()
	{
		if( State == eUIFolidingState.ShowOut )
		{
			Fold( eUIFolidingState.FoldingIn );
		}
		else
		{
			Fold( eUIFolidingState.ShowOut );
		}
	}
	#endregion Onclick


	public void Fold( eUIFolidingState foldingState )
	{
		if( foldingState == eUIFolidingState.ShowOut )
		{
			if( m_FoldingDirection == eUIFlodingDirection.Vertical )
			{
				// Example: top 10, bottom -50 and slide 100 give top -90 and bottom -150, which
				// moves the panel down by 100 and keeps its height.
				m_Anchor.topAnchor.absolute	= m_Top - m_SlideValue;
				m_Anchor.bottomAnchor.absolute = m_Bottom - m_SlideValue;
			}
			else
			{
				m_Anchor.leftAnchor.absolute = m_Left - m_SlideValue;
				m_Anchor.rightAnchor.absolute	= m_Right - m_SlideValue;
			}
		}
		else if( eUIFolidingState.FoldingIn == foldingState )
		{
			m_Anchor.topAnchor.absolute  = m_Top;
			m_Anchor.leftAnchor.absolute = m_Left;
			m_Anchor.rightAnchor.absolute = m_Right;
			m_Anchor.bottomAnchor.absolute = m_Bottom;
		}

		State = foldingState;
	}
}
