/*
 * Fills the wave-complete screen from the wave just finished, adds its two rewards to the player's
 * currencies and plays the level-up sound. One frame later it resizes the avatar sprite.
 */
using UnityEngine;
using System.Collections;

public class GhostWaveCompleteUIManager : MonoBehaviour {

	[SerializeField] private UILabel newspaperTitle;
	[SerializeField] private string avatarImageName = "cropped_avatar";
	[SerializeField] private UISprite avatarIcon;
	[SerializeField] private UILabel pettyCashRewardLabel;
	[SerializeField] private UILabel busterBucksRewardLabel;
    private AudioManager audioManager;

	private IEnumerator Start () {

		GhostWave wave = GhostWaveManager.Instance.JustCompletedWave;
		
		// Set the UI elements
		newspaperTitle.text = wave.NewsPaperTitle;
		// The sprite name is the prefix followed by the avatar number, e.g. "cropped_avatar" and 3
		// give "cropped_avatar3".
		avatarIcon.spriteName = avatarImageName + PlayerStats.Instance.AvatarImageNumber;
		busterBucksRewardLabel.text = wave.BusterBucksReward.ToString();
		pettyCashRewardLabel.text = wave.PettyCashReward.ToString();

		// Award the player their bounty
		PlayerStats.Instance.PremiumCurrency += wave.BusterBucksReward;
		PlayerStats.Instance.Currency += wave.PettyCashReward;

        GameObject audioMgrGO = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER);
        audioManager = audioMgrGO.GetComponent<AudioManager>();
        audioManager.PlayAudio(AudioManager.LEVEL_UP);

		// Waits a frame so MakePixelPerfect runs after the sprite name was set.
		yield return 0;

		avatarIcon.MakePixelPerfect();
		
	}
	
}
