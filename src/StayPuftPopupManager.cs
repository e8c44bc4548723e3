/*
 * Shows one of two Stay Puft map popups, timer running or locked, when the matching map-selected
 * event arrives. Start subscribes both handlers and OnDestroy detaches the same pair.
 */
using UnityEngine;

public class StayPuftPopupManager : MonoBehaviour {

	[SerializeField] private GameObject stayPuftPopupTimer;
	[SerializeField] private GameObject stayPuftPopupLocked;

	private void Start () {
		
		// Subscribe for Selected Stay Puft Map notifications
		BRATEVELEventManager.Instance.AddListener(EnableStayPuftPopupTimer, BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_TIMER_RUNNING);
		BRATEVELEventManager.Instance.AddListener(EnableStayPuftPopupLocked, BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_LOCKED);
	}
	
		
	
	/// <summary>
	/// Detaching with the same handler and event pairs keeps the event manager from calling into a
	/// destroyed object.
	/// </summary>
	private void OnDestroy()
	{		
		// Unsubscribe to Selected Stay Puft Map notifications
		BRATEVELEventManager.Instance.DetachListener(EnableStayPuftPopupTimer, BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_TIMER_RUNNING);
		BRATEVELEventManager.Instance.DetachListener(EnableStayPuftPopupLocked, BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_LOCKED);
	}
	
	private bool EnableStayPuftPopupTimer(object obj)
	{
		stayPuftPopupTimer.SetActiveRecursively(true);
		return false;		
	}

	private bool EnableStayPuftPopupLocked(object obj)
	{
		stayPuftPopupLocked.SetActiveRecursively(true);
		return false;		
	}
}
