/*
 * Plays the named clip through the battle audio manager on the activation event and stops it on
 * the deactivation event. base.Start registers the listeners first, then the manager is found.
 */
using UnityEngine;

public class SoundClipActivatorOnEvent : BaseActivatorOnEvent {
	
	[SerializeField]
	string soundClipName;
	
	AudioManager audioManager;
	
	protected override void Start ()
	{
		base.Start ();
		audioManager = GameObject.FindGameObjectWithTag( GOTagDefines.BATTLE_AUDIO_MANAGER ).GetComponent<AudioManager>();
	}
	
	protected override bool ActivatorListener (object obj)
	{
		audioManager.PlayAudio( soundClipName, false );
		return false;
	}
	
	protected override bool DeactivatorListener (object obj)
	{
		audioManager.StopAudio( soundClipName );
		return false;
	}
}
