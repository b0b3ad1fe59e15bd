/*
 * A level-select button for one stage. RefreshButton shows the stage number and picks a sprite
 * from the clear state, highlighting the current stage. OnClick only acts on cleared stages, going
 * to the stage and closing the menu, and SetPosition places the button in rows of NumbersInRow.
 */
using UnityEngine;

public class LHStageButton : MonoBehaviour 
{
	public LHStageInfo	StageInfo;

	public static int LastStageIndex = 0;

	public UILabel StageIndex;
	public UISprite StageState;

	public float OriginX = -400f;
	public float OriginY = 200f;
	public float Margin = 50;
	public int NumbersInRow = 20;

	// Use this for initialization
	void Awake()
	{
		// Replaces any inspector value with this object's own UISprite.
		StageState = gameObject.GetComponent<UISprite>();
		gameObject.GetComponent<UIButton>().tweenTarget = null;
	}

	public void OnClick()
	{
		if( ! StageInfo.IsClear )
			return;

		LHUIInGame.Instance.GoToStage_FadeOut( StageInfo.Index );
		LHUIInGame.Instance.OnClickMenuCancel();
	}

	//--------------------------------------------------------


	public void RefreshButton()
	{
		StageIndex.text = StageInfo.Index.ToString();

		if( !StageInfo.IsClear )
		{
			StageIndex.gameObject.SetActive(false);
			StageState.spriteName = "StageButton_Blocked";
		}
		else
		{
			StageIndex.gameObject.SetActive(true);
			StageState.spriteName = "StageButton";
		}


		// Applied after the clear-state sprite, so the current stage's highlight wins in either
		// state. It compares against LHStageManager.LastStageIndex, not this class's own static
		// field.
		if( StageInfo.Index == LHStageManager.LastStageIndex )
		{
			StageState.spriteName = "StageButton_Now";
		}
	}

	public void SetPosition( int i )
	{
		// A zero would cause a division by zero below, so it falls back to 10 per row.
		if( NumbersInRow == 0 )
		{
			NumbersInRow = 10;
		}
		// The column is i modulo NumbersInRow and the row is the integer quotient. With 20 per
		// row, i = 23 gives column 3 and row 1, so x = -400 + 3 * 50 = -250 and y = 200 - 50 =
		// 150.
		int m_X = i - (i/NumbersInRow*NumbersInRow);
		int m_Y = i/NumbersInRow;

		transform.localPosition = new Vector3( OriginX + m_X*Margin, 
			OriginY + m_Y * -Margin, 0 );
	}
}
