/*
 * Drives the in-game HUD: the stage arrows, the next-stage prompt, the slide-out menu, the world
 * map and the sound toggles. A stage change locks input, and FadeOut darkens the curtain. After
 * FadeInOutTime it asks GameManager to move and passes onStageMoveEnd as the completion callback.
 * That callback fades the curtain back in and then restores Normal input. MenuMode records whether
 * the menu is open, and OpenMenu switches the menu sprites and the extra controls together.
 */
using UnityEngine;
using System;
using System.Collections;


public class LHUIInGame : MonoBehaviour
{
	public enum eUIInputMode
	{
		Normal,
		Locked,
		WorldMap
	}
	
	public enum eMenuMode
	{
		Closed,
		Open
	}
	
	public LHGameManager GameManager;
	public GameObject TouchToNextStage;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public LHWorldMap WorldMap;
	public UISprite Menu_Closed;
	public UISprite Menu_Open;
	
	public UILabel StageIndex;
	public UILabel BuildNumber;
	
	public LHUIOnOffButton BGMOnOffButton;
	public LHUIOnOffButton SoundOnOffButton;
	public UIButton WorldMapCall;
	public LHUIExitMenu ExitMenu;
	
	public LHFadeOut BlackCurtain;
	public float FadeInOutTime = 1.0f;
	
	public eUIInputMode InputMode;
	public eMenuMode MenuMode;
	/// <summary>
	/// Assigned in Awake; the exit menu uses it to call OnClickMenu.
	/// </summary>
	public static LHUIInGame Instance;

	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
		InputMode = eUIInputMode.Normal;
		MenuMode = eMenuMode.Closed;
		
		WorldMap.gameObject.SetActive( false );
		SoundOnOffButton.gameObject.SetActive( true );
		BGMOnOffButton.gameObject.SetActive( true );

		// The on/off buttons report their new state through these callbacks, which pass it on to
		// the sound player.
		SoundOnOffButton.CallBack = OnClickSoundOnOff;
		BGMOnOffButton.CallBack = OnClickBGMOnOff;
		ExitMenu.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{
		// In development builds, the arrow keys switch stages directly, with no fade and no input
		// lock.
		if( LHProcess.Instance.IsDevBuild )
		{
			if( Input.GetKeyDown( KeyCode.LeftArrow ))
			{
				GameManager.GoToPrevStage( null );
			}
			if( Input.GetKeyDown( KeyCode.RightArrow ))
			{
				GameManager.GoToNextStage( null );
			}
		}
	}
	
	
	
	
	public void OnClickLeftArrow()
	{
		// The click sound plays even while input is locked; the lock blocks further stage moves
		// until the fade-in in onStageMoveEnd sets Normal again.
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		// Set UI to locked
		if( InputMode == eUIInputMode.Locked ) return;
		InputMode = eUIInputMode.Locked;
		
		GoToPrevStage_FadeOut();
	}
	
	public void OnClickRightArrow()
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		// Set UI to locked
		if( InputMode == eUIInputMode.Locked ) return;
		InputMode = eUIInputMode.Locked;
		
		GoToNextStage_FadeOut();
	}
	
	public void OnClickNextStage()
	{
		// Set UI to locked
		if( InputMode == eUIInputMode.Locked ) return;
		InputMode = eUIInputMode.Locked;
		
		// Clears the screen effect and the touch prompt before fading out to the next stage.
		GameManager.ScreenEffect.Reset();
		TouchToNextStage.SetActive(false);
		
		GoToNextStage_FadeOut();
	}

	public void Initialize()
	{
		TouchToNextStage.SetActive(false);

		BlackCurtain.gameObject.SetActive( false );
		BlackCurtain.DoClearCurtain();
	}

	public void ShowArrows(bool isPrevMovable, bool isNextMovable)
	{
		LeftArrow.SetActive(isPrevMovable);
		RightArrow.SetActive(isNextMovable);
	}
	
	public void ShowMenuAndStageIndex(bool isShow)
	{
		StageIndex.gameObject.SetActive(isShow);
		BuildNumber.gameObject.SetActive(isShow);
		BGMOnOffButton.gameObject.SetActive(isShow);
		SoundOnOffButton.gameObject.SetActive(isShow);
		WorldMapCall.gameObject.SetActive(isShow);
		
		// Hiding also hides both menu sprites and the arrows; showing restores the menu to its
		// recorded MenuMode instead of a fixed state.
		if( false == isShow )
		{
			Menu_Closed.gameObject.SetActive(false);
			Menu_Open.gameObject.SetActive(false);
			ShowArrows(false, false);
		}
		else
		{
			RestoreMenu();
		}
	}
	
	public void SetStageIndex( int index )
	{
		StageIndex.text = index.ToString();
	}
	
	public void SetBuildNumber( String buildNumber )
	{
		BuildNumber.text = buildNumber;
	}
	
	
	public void GoToNextStage_FadeOut()
	{
		// The stage move is wrapped in a delegate so that it runs only after the fade-out has
		// finished.
		Action lambda = delegate
		{
			GameManager.GoToNextStage( onStageMoveEnd );
		};
		StartCoroutine( FadeOut( lambda ) );
	}
	
	public void GoToPrevStage_FadeOut()
	{
		Action lambda = delegate
		{
			GameManager.GoToPrevStage( onStageMoveEnd );
		};
		
		StartCoroutine( FadeOut( lambda ) );
	}
	
	public void GoToStage_FadeOut( int stageIndex )
	{
		Action lambda = delegate
		{
			GameManager.GoToStage( onStageMoveEnd, stageIndex );
		};
		
		StartCoroutine( FadeOut( lambda ) );
	}
	
	
	/// <summary>
	/// Activates the curtain and starts its fade-out, then runs the callback after FadeInOutTime
	/// seconds (1 second by default).
	/// </summary>
	IEnumerator FadeOut( Action callback )
	{
		BlackCurtain.gameObject.SetActive(true);
		BlackCurtain.DoFadeOut( FadeInOutTime );
		yield return new WaitForSeconds( FadeInOutTime );
		callback();
		
		yield return null;
	}
	
	/// <summary>
	/// Fades the curtain in over FadeInOutTime, then clears and hides it before calling
	/// onFadeInEnd.
	/// </summary>
	IEnumerator FadeIn( Action onFadeInEnd )
	{
		BlackCurtain.DoFadeIn( FadeInOutTime );
		yield return new WaitForSeconds( FadeInOutTime );
		
		BlackCurtain.DoClearCurtain();
		BlackCurtain.gameObject.SetActive(false);
		
		onFadeInEnd();
		
		yield return null;
	}
	
	public void onStageMoveEnd()
	{
		StartCoroutine( FadeIn( delegate{ InputMode = eUIInputMode.Normal; } ) );
	}
			
	public void CreateWorldMap(LHStageManager stageManager)
	{
		WorldMap.CreateWorldMap(stageManager);
	}
	
	public void OnClickMenu()
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		// Menu clicks are ignored while a stage transition holds the lock.
		if( InputMode == eUIInputMode.Locked )
		{
			return;
		}
		
		if( eMenuMode.Closed == MenuMode )
		{
			OpenMenu(true);
			MenuMode = eMenuMode.Open;
		}
		else if ( MenuMode == eMenuMode.Open )
		{
			OpenMenu(false);
			MenuMode = eMenuMode.Closed;
		}
	}
	
	public void OnClickMenuCancel()
	{
		OpenMenu(false);
		MenuMode = eMenuMode.Closed;
	}
	
	public void OnWorldMapCancel()
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		ShowWorldMap(false);
	}
	
	public void RestoreMenu()
	{
		// Reapplies the current MenuMode without changing it, for example after
		// ShowMenuAndStageIndex(true).
		OpenMenu( MenuMode == eMenuMode.Open );
	}
	
	void OpenMenu(bool isOpen)
	{
		if(isOpen)
		{
			Menu_Closed.gameObject.SetActive( false );
			Menu_Open.gameObject.SetActive( true );
			
		}
		else
		{
			Menu_Closed.gameObject.SetActive( true );
			Menu_Open.gameObject.SetActive( false );
			// Closing the menu also closes the world map.
			ShowWorldMap( false );
		}
		
		// The stage arrows, build number, sound buttons and world map button are shown only while
		// the menu is open.
		GameManager.ShowStageMoveArrows( isOpen );
		
		BuildNumber.gameObject.SetActive( isOpen );
		SoundOnOffButton.gameObject.SetActive( isOpen );
		BGMOnOffButton.gameObject.SetActive( isOpen );
		WorldMapCall.gameObject.SetActive( isOpen );
		
		
	}
	
	// 좌 : Flag는 ON 상태면 true, OFF 상태면 false
	public void OnClickSoundOnOff(bool flag)
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		LHUnitySoundPlayer.Instance.SetSoundOnOff( flag );
	}

	// 우 : Flag는 ON 상태면 true, OFF 상태면 false
	public void OnClickBGMOnOff(bool flag)
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		LHUnitySoundPlayer.Instance.SetBGMOnOff( flag );
	}
	
	public void OnClickWorldMapCall()
	{
		LHUnitySoundPlayer.Instance.PlayMenuClick();
		ShowWorldMap( ! WorldMap.IsActive );
	}
	
	void ShowWorldMap( bool isShow )
	{
		if( isShow )
		{
			WorldMap.IsActive = true;
			WorldMap.gameObject.SetActive(true);
			
			WorldMap.RefreshWorldMap();
		}
		else
		{
			WorldMap.IsActive = false;
			WorldMap.gameObject.SetActive(false);
		}
	}
}
