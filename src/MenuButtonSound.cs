using UnityEngine;

/// <summary>
/// Plays a sound when a menu button on the title screen is pressed
/// </summary>
public class MenuButtonSound : MonoBehaviour
{
	private AudioManager audioManager;

	/// <summary>
	/// Gets the audio manager
	/// </summary>
	private void Start()
	{
		// The audio manager is looked up by tag in Start, so Play needs that tagged object to
		// exist in the scene.
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	/// <summary>
	/// Plays the click sound effect
	/// </summary>
	private void Play()
	{
		audioManager.PlayAudio(AudioManager.GB_UI_08);
	}
}
