/*
 * Two-state button: each click flips OnOffFlag, shows the matching on or off button and passes the
 * new flag to CallBack when one is set; Awake applies the initial flag.
 */
using UnityEngine;

public class LHUIOnOffButton : MonoBehaviour
{
	public UIButton OnButton;
	public UIButton OffButton;
	public bool OnOffFlag;
	public OnClickCallBack CallBack;
	
	// Use this for initialization
	void Awake()
	{
		DoActivateButton( OnOffFlag );
	}
	
	public void OnClick()
	{
		OnOffFlag = !OnOffFlag;
		DoActivateButton(OnOffFlag);
		
		if( null != CallBack )
		{
			CallBack(OnOffFlag);
		}
	}
	
	
	
	void DoActivateButton(bool flag)
	{
		if(flag)
		{
			OnButton.gameObject.SetActive(true);
			OffButton.gameObject.SetActive(false);
		}
		else
		{
			OnButton.gameObject.SetActive(false);
			OffButton.gameObject.SetActive(true);
		}
	}
}
