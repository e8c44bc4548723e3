/*
 * Buy button for a power-up pack. It plays the purchase sound, and if PurchasePowerUpPack reports
 * failure for its Id, it opens the two-button funds pane.
 */
using UnityEngine;

public class UtilButtonScript : MonoBehaviour {
	
	private string id;
	
	public string Id {
		get { return id; }
		set { id = value; }
	}
	
	private AudioManager audioManager;
	
	private void Start () {
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	private void OnClick() {
		
		audioManager.PlayAudio(AudioManager.MAKE_PURCHASE);
		
		if(!PurchasableManager.Instance.PurchasePowerUpPack(id)) {
			UpgradeOverlay.Instance.OpenLowBucks(false);
		}
	}
}
