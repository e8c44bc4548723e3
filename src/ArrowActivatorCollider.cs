/*
 * Listens for the trap-done event from Start until OnDestroy, passing each one to GhostTrapped and
 * returning false.
 */
using UnityEngine;

public class ArrowActivatorCollider : MonoBehaviour {
	
	void Start(){
		BRATEVELEventManager.Instance.AddListener( TrapDone, BRATEVELEventDefines.TRAP_DONE);
	}
	
	void OnDestroy(){
		BRATEVELEventManager.Instance.DetachListener( TrapDone, BRATEVELEventDefines.TRAP_DONE);	
	}
	
	bool TrapDone( object trapSucceeded ){
		GhostTrapped();
		return false;
	}
	void GhostTrapped(){
		
	}
	
}
