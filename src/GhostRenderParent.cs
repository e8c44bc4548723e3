/*
 * Keeps this render object on the tagged ghost each frame, taking position from its local root
 * and, until the transition-to-trap event, its rotation. Init also sets the mesh alpha from the
 * ghost's transparency percentage.
 */
using UnityEngine;

public class GhostRenderParent : BRATEVELBehaviour
{
	GameObject ghostGO;
	GameObject localGhostRoot;
	
	bool followRotation = true;
	
	public override void Init(){
		ghostGO = GameObject.FindGameObjectWithTag( GOTagDefines.GHOST_TAG);
		GhostAI ghostAI = ghostGO.GetComponent<GhostAI>();
		// With no GhostAI, the object is deactivated and no listener is added.
		if (ghostAI == null){
			gameObject.SetActiveRecursively(false);
			return;
		}

		localGhostRoot = ghostAI.LocalGhostRoot;
		
		MeshRenderer meshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
		Color tColor =  meshRenderer.material.color;
		
		// A transparency of 25 percent gives alpha 1 - 0.25 = 0.75.
		tColor.a = 1f - (ghostGO.GetComponentInChildren<GhostStats>().TransparencyPercentage/100f);
		meshRenderer.material.color = tColor;
		
		BRATEVELEventManager.Instance.AddListener( TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP);
	}
	
	void OnDestroy(){
		BRATEVELEventManager.Instance.DetachListener( TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP);	
	}
	
	void Update(){
		FollowGhost();
	}
	public void FollowGhost(){
		if (ghostGO != null){
			transform.position = localGhostRoot.transform.position;
			// After the transition-to-trap event, only position keeps following.
			if (followRotation)		transform.rotation = ghostGO.transform.rotation;
		}
	}
	
	bool TransitionToTrap( object obj ){
		followRotation = false;
		return false;
	}
}
