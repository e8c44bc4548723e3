/*
 * At start, activates the object and its children only when offline mode equals
 * enabledWhenOffline, otherwise deactivates them.
 */
using UnityEngine;

public class ToggleActiveForOffline : MonoBehaviour {
	[SerializeField] private bool enabledWhenOffline;
	
	void Start() {
		if (PlayerStats.Instance.OfflineMode) {
			gameObject.SetActiveRecursively(enabledWhenOffline);
		} else {
			gameObject.SetActiveRecursively(!enabledWhenOffline);
		}
	}
}
