using UnityEngine;
using LHUnityLogger;

public class LHFileDialog : MonoBehaviour {

	public UILabel m_Text;

	// Use this for initialization
	void Awake () 
	{
		// Replaces any label set in the inspector with this object's UILabel.
		m_Text = this.gameObject.GetComponent<UILabel> ();
	}

	void Start()
	{
        LHDebug.LogC("Test!", "yellow");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
