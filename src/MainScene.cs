/*
 * Sets up the battle scene root: Init queues pre-battle music, finds the ghost and, if the ghost's
 * portal configuration asks for it, creates an inactive portal child from a resource prefab.
 * EnablePortal shows or hides that portal, and a recalibration event turns this root to match the
 * followed camera.
 */
using UnityEngine;

public class MainScene : BRATEVELBehaviour {
	
	public GameObject cameraToFollow;
	
	private AudioManager audioManager;
	
	public override void Init() {
		BRATEVELEventManager.Instance.AddListener(Recalibration, BRATEVELEventDefines.RECALIBRATION);
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
		int rand = NGUITools.RandomRange(0, 1);
		// The random value picks one of two pre-battle tracks, queued ahead of the battle music.
		string audioClipToPlay = rand == 0 ? AudioManager.PRE_BATTLE_MUSIC_1 : AudioManager.PRE_BATTLE_MUSIC_2;
		audioManager.PlayAudioQueued(audioClipToPlay, AudioManager.BATTLE_MUSIC, 0);
		ghostGO = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		LoadPortalEffect();
	}
	
	private void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener(Recalibration, BRATEVELEventDefines.RECALIBRATION);
	}
	
	private void LoadPortalEffect() {
		GhostStats.PortalingConfiguration portalConfig = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponentInChildren<GhostStats>().PortallingConfig;
		if (portalConfig.HasPortalBehavior) {
			portal = (GameObject) Instantiate(Resources.Load(portalConfig.PortalPrefabName));
			portal.transform.parent = transform;
			portal.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			portal.name = portalConfig.PortalPrefabName;
			portal.SetActiveRecursively(false);
		}
	}
	
	public void EnablePortal(object isEnabled, Vector3 newParentTransformPosition) {
		EnablePortal(isEnabled);
		portal.transform.position = newParentTransformPosition;
	}
	
	/// <summary>
	/// The flag must be a boxed bool, and portal exists only when the ghost has portal behavior.
	/// Enabling moves the portal to the ghost, and the two-argument overload then moves it to the
	/// given position.
	/// </summary>
	public void EnablePortal(object isEnabled) {
		bool isEnabledBool = (bool) isEnabled;
		if (portal.active != isEnabledBool) {
			portal.SetActiveRecursively(isEnabledBool);
		}
		if (isEnabledBool) {
			portal.transform.position = ghostGO.transform.position;
		}
	}
	
	private GameObject portal;
	private GameObject ghostGO;
	
	private bool Recalibration(object recalibration) {
		// The ghost is detached while the root rotates so it keeps its world pose, then reattached
		// so it follows the root afterwards.
		ghostGO.transform.parent = null;
		transform.rotation = cameraToFollow.transform.rotation;
		ghostGO.transform.parent = transform;
		
		GameObject ghostRenderObject = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_RENDER_PARENT);
		if (ghostRenderObject != null) {
			ghostRenderObject.GetComponent<GhostRenderParent>().FollowGhost();
		}
		
		return false;
	}
}
