/*
 * Passes the upgrade name that GearCell set to the overlay, then opens it.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {
	
	[SerializeField]
	private UpgradeOverlay overlay;
	
	private string upgradeName;
	
	public string UpgradeName {
		get { return upgradeName; }
		set { upgradeName = value; }
	}
	
	private void OnClick() {
		
		overlay.upgradeName = upgradeName;
		overlay.Open();
	}
}
