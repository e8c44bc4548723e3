/*
 * Activates or deactivates the vignette when the configured show or hide event fires; both
 * handlers return false so other listeners still run.
 */
using UnityEngine;

public class VignetteController : MonoBehaviour 
{
	[SerializeField] private string showEvent;
	[SerializeField] private string hideEvent;
	[SerializeField] private GameObject vignette;
	
	void Start () 
	{
		// If equal, both handlers still register, being different methods, and show then hide run
		// in order, leaving the vignette hidden.
		if (showEvent == hideEvent)
		{
			Debug.LogError("Hide and show event are the same!!!  They should probably be different!");
		}
		
		BRATEVELEventManager.Instance.AddListener(ShowVignette, showEvent);
		BRATEVELEventManager.Instance.AddListener(HideVignette, hideEvent);
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(ShowVignette, showEvent);
		BRATEVELEventManager.Instance.DetachListener(HideVignette, hideEvent);
	}
	
	private bool ShowVignette(object nothing)
	{
		vignette.SetActiveRecursively(true);
		return false;
	}

	private bool HideVignette(object nothing)
	{
		vignette.SetActiveRecursively(false);
		return false;
	}
}
