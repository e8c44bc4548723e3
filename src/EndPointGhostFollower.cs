/*
 * Snaps this object onto a target passed with beam-enter or pre-trap events and keeps it there
 * each frame. Beam-exit or post-battle events return it to the local position recorded in Awake.
 * Listeners are added in Awake and removed in OnDestroy in matching pairs.
 */
using UnityEngine;

public class EndPointGhostFollower : MonoBehaviour {
	GameObject gameObjectToFollow;
	bool isFollowing;
	Vector3 localPosNotFollowing;
	GameObject ghostGO;
	
	// Use this for initialization
	void Awake () {
		// Recorded once; UnFollowGhost restores exactly this value.
		localPosNotFollowing = transform.localPosition;
		
		BRATEVELEventManager.Instance.AddListener( FollowGhost, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP );
		BRATEVELEventManager.Instance.AddListener( FollowGhost, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER );
		BRATEVELEventManager.Instance.AddListener( FollowGhost, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_ENTER );
		
		BRATEVELEventManager.Instance.AddListener( UnFollowGhost, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE );
		BRATEVELEventManager.Instance.AddListener( UnFollowGhost, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT );
		BRATEVELEventManager.Instance.AddListener( UnFollowGhost, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_EXIT );
	}
	
	void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener( FollowGhost, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP );
		BRATEVELEventManager.Instance.DetachListener( FollowGhost, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER );
		BRATEVELEventManager.Instance.DetachListener( FollowGhost, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_ENTER );
		
		BRATEVELEventManager.Instance.DetachListener( UnFollowGhost, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE );
		BRATEVELEventManager.Instance.DetachListener( UnFollowGhost, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT );
		BRATEVELEventManager.Instance.DetachListener( UnFollowGhost, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_EXIT );
	}

	// Update is called once per frame
	void Update () {
		if( isFollowing ) {
			// Unity's bool conversion is false for a destroyed object, so a vanished target just
			// stops the copying.
			if( gameObjectToFollow ) {
				transform.position = gameObjectToFollow.transform.position;
			}
		}
	}
	
	bool FollowGhost(object obj) {
		// The ghost is looked up by tag until one is found. Its presence only gates following,
		// since the followed object is the event payload; a payload that is not a GameObject
		// leaves the target null.
		if( ghostGO == null ) {
			ghostGO = GameObject.FindGameObjectWithTag( GOTagDefines.GHOST_TAG );
		}
		
		if( ghostGO ) {
			gameObjectToFollow = obj as GameObject;
			isFollowing = true;
		}
		return false;
	}
	
	bool UnFollowGhost(object obj) {
		isFollowing = false;
		// The local assignment that follows overrides this, so the object ends at the Awake
		// position.
		transform.position = Vector3.zero;
		transform.localPosition = localPosNotFollowing;
		return false;
	}

}
