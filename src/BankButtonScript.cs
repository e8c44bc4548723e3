/*
 * Handles a tap on a bank button: it plays the purchase sound, then asks PurchasableManager to buy
 * the pack whose id BankCell assigned, either as a conversion pack or as a plain buck pack.
 */
using UnityEngine;

public class BankButtonScript : MonoBehaviour
{
	public bool convertButton;
	private BoxCollider box;
	AudioManager audioManager;
	
	void Start()
	{
		box = GetComponent<BoxCollider>();
		
		BRATEVELEventManager.Instance.AddListener(
			new NotificationDelegate(EnableTouch),
			BRATEVELEventDefines.HIDE_VIGNETTE
		);
		
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(
			new NotificationDelegate(EnableTouch),
			BRATEVELEventDefines.HIDE_VIGNETTE
		);
	}
	
	public string id;
	void OnClick(){
		audioManager.PlayAudio(AudioManager.MAKE_PURCHASE);
		
		if (convertButton) {
			// If the conversion purchase fails, the low-bucks overlay opens and the collider stays
			// enabled.
			if (!PurchasableManager.Instance.PurchaseBusterBuckConversionPack(id)) {
				UpgradeOverlay.Instance.OpenLowBucks(true);

			}
		}
		else {
			PurchasableManager.Instance.PurchaseBusterBuckPack(id);
			// Blocks further taps. Only EnableTouch turns the collider back on, and it runs when
			// HIDE_VIGNETTE fires.
			box.enabled = false;
		}
	}
	
	private bool EnableTouch(object o)
	{
		box.enabled = true;
		return false;
	}
}
