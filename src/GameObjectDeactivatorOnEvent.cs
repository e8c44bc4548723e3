/*
 * Deactivates this GameObject and its children when the configured event fires. Deactivation does
 * not destroy the object, so the listener stays registered and a repeat event deactivates it
 * again.
 */
using UnityEngine;

public class GameObjectDeactivatorOnEvent : MonoBehaviour {
	
	[SerializeField]
	string eventName = string.Empty;
	
	void Start () {
		if( !string.IsNullOrEmpty( eventName ) ) {
			BRATEVELEventManager.Instance.AddListener( DeactivatorListener, eventName );
		} else {
			Debug.LogError ("The event name is null or empty");
		}
	}
	
	void OnDestroy() {
		if( !string.IsNullOrEmpty( eventName ) ) {
			BRATEVELEventManager.Instance.DetachListener( DeactivatorListener, eventName );
		}
	}
	
	bool DeactivatorListener(object obj) {
		gameObject.SetActiveRecursively( false );
		return false;
	}
}
