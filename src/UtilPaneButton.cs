/*
 * Pressing it down clears the NewUtil flag on PlayerStats.
 */
using UnityEngine;

public class UtilPaneButton : MonoBehaviour {
	
	private void OnPress(bool down) {
		if(down) {
			PlayerStats.Instance.NewUtil = false;
		}
	}
}
