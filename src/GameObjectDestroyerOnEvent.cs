/*
 * Destroys this GameObject when the configured event fires. The destruction then runs OnDestroy,
 * which detaches the same listener from the event manager.
 */
using UnityEngine;

public class GameObjectDestroyerOnEvent : MonoBehaviour {
	
	[SerializeField]
	string eventName = string.Empty;
	
	void Start()
	{
		if( !string.IsNullOrEmpty( eventName ) ) {
			BRATEVELEventManager.Instance.AddListener( DestroyerListener, eventName );
		} else {
			Debug.LogError ("The event name is null or empty");
		}
	}
	
	void OnDestroy()
	{
		if( !string.IsNullOrEmpty( eventName ) ) {
			BRATEVELEventManager.Instance.DetachListener( DestroyerListener, eventName );
		}
	}
	
	bool DestroyerListener(object obj) {
		Destroy( gameObject );
		return false;
	}
}
