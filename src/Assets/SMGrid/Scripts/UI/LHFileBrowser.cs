/*
 * ShowBrowser stores a callback and opens the panel with the mode as its title. OK passes the
 * typed path and its directory to that callback, and Cancel passes two nulls; both hide the panel
 * before calling back.
 */
using UnityEngine;
using System;
using System.IO;

public class LHFileBrowser : MonoBehaviour
{
	public GameObject m_BrowserPanel;
	public UILabel m_Title;
	public UIInput m_FilePath;

	Action<string, string> m_Callback;

	public void ShowBrowser(FileBrowser.eFileBrowserMode mode, Action<string, string> callback)
	{
		m_Callback = callback;
		m_Title.text = mode.ToString();
		m_BrowserPanel.SetActive(true);
	}

	public void OnClickOK()
	{
		string path = m_FilePath.value;
		CloseBrowser(path, Path.GetDirectoryName(path));
	}

	public void OnClickCancel()
	{
		CloseBrowser(null, null);
	}

	void CloseBrowser(string path, string lastDir)
	{
		m_BrowserPanel.SetActive(false);
		m_Callback(path, lastDir);
	}
}
