using UnityEngine;

/// <summary>
/// Button that queues a named event on the event manager when clicked; nothing is queued when the
/// name is empty.
/// </summary>
public class EventOnClick : MonoBehaviour {
	
	//A name from BRATEVELEventDefines
	[SerializeField]
	private string eventName = string.Empty;
	
	//  NGUI button press
	protected virtual void OnClick() {
		if (!string.IsNullOrEmpty(eventName)) {
			BRATEVELEventManager.Instance.QueueEvent(eventName);
		}
	}
}
