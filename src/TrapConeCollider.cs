/*
 * Queues the trap-cone-exited event whenever a collider tagged as the ghost collider leaves this
 * trigger.
 */
using UnityEngine;

public class TrapConeCollider : MonoBehaviour
{	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == GOTagDefines.GHOST_COLLIDER_TAG) {
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRAP_CONE_EXITED);
		}
	}
}
