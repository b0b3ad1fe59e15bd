/*
 * Builds the level-select map: one stage button per stage-info entry, placed in a grid and kept in
 * an array indexed like the stage infos. CreateWorldMap must run before RefreshWorldMap, which
 * reuses the same buttons and only re-reads their infos. Index 0 is skipped in both loops, so
 * stage entry 0 never gets a button.
 */
using UnityEngine;

public class LHWorldMap : MonoBehaviour 
{
	LHStageButton[] StageButtons;
	LHStageInfo[] StageInfoAll;

	public bool IsActive;

	void Awake()
	{
		IsActive = false;
	}

	public void CreateWorldMap( LHStageManager stageManager )
	{
		StageInfoAll = stageManager.StageInfoAll;

		// Button i shows StageInfoAll[i], and slots left unfilled by the loop stay null.
		StageButtons = new LHStageButton[ StageInfoAll.Length + 1 ];

		for( int i=1; i<StageInfoAll.Length; i++ )
		{
			// CreateStageButton returns null when the prefab is missing or lacks an LHStageButton,
			// and the next line would then throw, so the prefab must exist at that path.
			StageButtons[i] = CreateStageButton();

			StageButtons[i].StageInfo = StageInfoAll[i];
			StageButtons[i].RefreshButton();
			StageButtons[i].SetPosition(i);
		}
	}

	public void RefreshWorldMap()
	{
		for( int i=1; i<StageInfoAll.Length; i++ )
		{
			StageButtons[i].StageInfo = StageInfoAll[i];
			StageButtons[i].RefreshButton();
		}
	}


	LHStageButton CreateStageButton()
	{
		GameObject obj = Instantiate( Resources.Load( "PreFab/UI/StageButton" )) as GameObject;

		if( obj == null )
		{
			Debug.LogError("PreFab is null!\nMayBe wrong prefab path");
			return null;
		}

		LHStageButton stageButton = obj.GetComponent<LHStageButton>();
		if( stageButton == null )
		{
			Debug.LogError("PreFab isn't _newStageButton !\nMayBe wrong prefab");
			return null;

		}

		// The button is parented under the map, and its local scale is then reset to one because
		// reparenting keeps the world transform and can change the local scale.
		obj.transform.parent = this.gameObject.transform;
		
		obj.transform.localScale = Vector3.one;

		return stageButton;
	}

	/// <summary>
	/// Swaps in new info without redrawing; RefreshButton must follow for the change to show.
	/// </summary>
	void RefreshStageButton( int index, LHStageInfo stageInfo )
	{
		StageButtons[index].StageInfo = stageInfo;
	}




}
