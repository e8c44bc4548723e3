/*
 * Wires two abstract handlers to event names set in the inspector. Start registers each named
 * handler with the event manager and OnDestroy detaches the same ones, so a subclass only supplies
 * what activation and deactivation do.
 */
using UnityEngine;

public abstract class BaseActivatorOnEvent : MonoBehaviour {

	[SerializeField]
	string activationEventName = string.Empty;
	
	[SerializeField]
	string deactivationEventName = string.Empty;

	protected virtual void Start ()
	{
		// An empty name skips registration and only logs, so that half never fires. OnDestroy
		// repeats the check so it never detaches a listener it did not add.
		if( !string.IsNullOrEmpty( activationEventName ) ) {
			BRATEVELEventManager.Instance.AddListener( ActivatorListener, activationEventName );
		} else {
			Debug.Log ("The activation event name is null or empty");
		}
		
		if( !string.IsNullOrEmpty( deactivationEventName ) ){
			BRATEVELEventManager.Instance.AddListener( DeactivatorListener, deactivationEventName );
		} else {
			Debug.Log ("The deactivation event name is null or empty");
		}
	}

	protected virtual void OnDestroy() {
		if( !string.IsNullOrEmpty( activationEventName ) ) {
			BRATEVELEventManager.Instance.DetachListener( ActivatorListener, activationEventName );
		}
		
		if( !string.IsNullOrEmpty( deactivationEventName ) ) {
			BRATEVELEventManager.Instance.DetachListener( DeactivatorListener, deactivationEventName );
		}
	}
	
	protected abstract bool ActivatorListener(object obj);
	protected abstract bool DeactivatorListener(object obj);
}
