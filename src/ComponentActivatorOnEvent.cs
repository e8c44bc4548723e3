using UnityEngine;

/// <summary>
/// Enables or disables one chosen component when the configured events fire.
/// </summary>
public class ComponentActivatorOnEvent : BaseActivatorOnEvent {
	//The putpose of this class is to be able to turn components on/off coupled with an on/off event.
	[SerializeField]
	MonoBehaviour component;
	
	protected override bool ActivatorListener (object obj){
		// The component must be assigned, or the event throws.
		component.enabled = true;
		return false;
	}
	
	protected override bool DeactivatorListener (object obj){
		component.enabled = false;
		return false;
	}
	
}
