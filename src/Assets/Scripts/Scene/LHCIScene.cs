/*
 * Waits one second of real time, unaffected by the time scale, and then loads the scene named
 * MainScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LHCIScene : MonoBehaviour {

	void Awake() {

	}
	
	void Start() {
		StartCoroutine(CI_GotoMainScene());
	}


	IEnumerator CI_GotoMainScene() {

		yield return new WaitForSecondsRealtime(1f);
		SceneManager.LoadScene("MainScene");
		yield return null;
	}
}
