/*
 * Cancel button on the insufficient-funds pane: it plays the cancel sound and fades out the
 * overlay's active pane.
 */
using UnityEngine;

public class NoFundsCancelButton : MonoBehaviour {
	
	[SerializeField]
	private UpgradeOverlay overlay;
	
	private AudioManager audioManager;
	
	private void Start () {
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	private void OnClick () {
		
		audioManager.PlayAudio(AudioManager.CANCEL_PURCHASE);
		
		overlay.Close();
	}
}
