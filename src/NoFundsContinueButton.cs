/*
 * Continue button on the insufficient-funds pane: it plays a click, fades the overlay out and asks
 * the pane swapper to show pane index 2.
 */
using UnityEngine;

public class NoFundsContinueButton : MonoBehaviour {
	
	[SerializeField]
	private PaneSwapScript swapScript;
	
	[SerializeField]
	private UpgradeOverlay overlay;
	
	private AudioManager audioManager;
	
	private void Start () {
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	private void OnClick () {
		
		audioManager.PlayAudio(AudioManager.GENERAL_CLICK);
		overlay.Close();
		swapScript.ActiveIndex = 2;
	}
}
