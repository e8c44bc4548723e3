/*
 * Sets up the tutorial gun: records its rotations, builds its state machine, finds its scene
 * references, attaches listeners and enters the intro state.
 */
using UnityEngine;

//Specialized GunBeamManager which exposes the tutorial ghost instead of any other one
public class TutorialGunBeamManager : GunBeamManager 
{
	public override void Init ()
	{
		// Saves the scene rotation as the end pose before snapping to the start angles; swapping
		// these lines would lose the scene rotation.
		endGunRotation = transform.localRotation;
		transform.localRotation = Quaternion.Euler(startGunRotation);	
		
		stats = gameObject.GetComponentInChildren<GunBeamStats>();
		
		fsm = new GunBeamFSM(this);
		
		//References
		beamSystemGO = GameObject.FindGameObjectWithTag(GOTagDefines.BEAM_SYSTEM_TAG);
		
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).
			GetComponentInChildren<AudioManager>();
		
		if(!audioManager)
		{
			GONameDefines.LogError(GOTagDefines.BATTLE_AUDIO_MANAGER);
		}
		ghost = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		
		AttachListeners();
		fsm.ChangeState(typeof(GunBeamStateIntro));
	}
}
