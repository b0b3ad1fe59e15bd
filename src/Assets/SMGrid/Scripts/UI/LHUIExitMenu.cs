/*
 * Exit confirmation: both answers first toggle the in-game menu through LHUIInGame.Instance, then
 * quit or hide this dialog.
 */
using UnityEngine;

public class LHUIExitMenu : MonoBehaviour
{
	public void OnClickYes()
	{
		LHUIInGame.Instance.OnClickMenu();
		Application.Quit();
	}

	public void OnClickNo()
	{
		LHUIInGame.Instance.OnClickMenu();
		gameObject.SetActive(false);
	}

	public void ToggleOnOff()
	{
		if(transform.gameObject.activeSelf)
		{
			transform.gameObject.SetActive(false);
		}
		else
		{
			transform.gameObject.SetActive(true);
		}
	}
}
