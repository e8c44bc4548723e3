/*
 * Lock-on manager for the tutorial that listens for the beam button and pre-trap events, and
 * damages the ghost at a fixed rate while the beam stays on it.
 */
using UnityEngine;

//Specialized LockOnManager to make the use of the WinScript on the tutorial ghost

public class TutorialLockOnManager : LockOnManager 
{
	private float damagePerSecond = 70f;
	
	public override void Init ()
	{
		
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(BeamButtonDown), BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(BeamButtonUp), BRATEVELEventDefines.BEAM_BUTTON_UP);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		
		InitReferences();
	}
	
	void OnDestroy()
	{
		// Detaching with fresh delegates works because C# delegates compare equal when they wrap
		// the same method on the same instance.
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(BeamButtonDown), BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(BeamButtonUp), BRATEVELEventDefines.BEAM_BUTTON_UP);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}

	protected override void BeamGhostCollisionStay()
	{
		// Scaling by frame time keeps the total at 70 per second: a 0.02 second frame deals 1.4.
		float damage = damagePerSecond * Time.deltaTime;
		
		DealGhostDamage(damage);
	}
}
