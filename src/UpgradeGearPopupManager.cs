using UnityEngine;

public class UpgradeGearPopupManager : MonoBehaviour {
	[SerializeField] GameObject popup;
	
	// Show popup if the player hasn't purchased an upgrade
	// and is above the requirement level
	void Start () {
		if (PlayerStats.Instance.ShowUpgradePrompt()) {
			BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
			popup.SetActiveRecursively(true);
		}
	} 
}
