using UnityEngine;

// Note many things are maintained as singleton, there is a game object instance 
//	(e.g. socialnetwork ) just so they can be accessed from the Unity Editor
public class ManagerFactory : MonoBehaviour { 
	
	private BRATEVELEventManager			eventManager;
	private SocialNetworkManager	socialNetworkManager;
	
	private void Awake() {

		// The default value is the native resolution (60Hz for iOS). 
		//	(from http://unity3d.com/support/documentation/ScriptReference/Application-targetFrameRate.html)
		Application.targetFrameRate = 60;
		
		eventManager = BRATEVELEventManager.Instance;
		socialNetworkManager = SocialNetworkManager.Instance;
	}
	
	private void Update() {
		// Queued events are dispatched only from here, so QueueEvent does nothing until this
		// object exists and updates.
		eventManager.Update();
	}
}
