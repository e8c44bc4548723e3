/*
 * Asks SceneManager to transition to settings when clicked.
 */
using UnityEngine;

public class GoToSettingButton : MonoBehaviour {
	
	void OnClick () {
		SceneManager.Instance.TransitionToSettings();
	}
}
