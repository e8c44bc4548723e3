/*
 * Reactivates this GameObject and all its children when the configured event fires. The listener
 * exists only once Start has run, and an empty event name logs an error and registers nothing.
 */
using UnityEngine;

public class GameObjectActivatorOnEvent : MonoBehaviour {

	[SerializeField]
	string eventName = string.Empty;
	
	void Start () {
		if( !string.IsNullOrEmpty( eventName ) ) {
			BRATEVELEventManager.Instance.AddListener( ActivatorListener, eventName );
		} else {
			Debug.LogError( "The event name is null or empty" );
		}
	}
	
	void OnDestroy() {
		if( !string.IsNullOrEmpty(eventName) ) {
			BRATEVELEventManager.Instance.DetachListener( ActivatorListener, eventName );
		}
	}
	
	bool ActivatorListener(object obj) {
		gameObject.SetActiveRecursively( true );
		return false;
	}
}
