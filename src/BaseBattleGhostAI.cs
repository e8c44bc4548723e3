using UnityEngine;

/// <summary>
/// Shared part of the battle ghosts (GhostAI, StayPuftBattleAI): the references every ghost state
/// reads, and turning the ghost to the camera.
/// </summary>
public class BaseBattleGhostAI : BRATEVELBehaviour {
	
	//The part of the ghost that moves and shows; each subclass finds it by name in its Init
	protected GameObject localGhostRoot;
	
	//The slime splatter shown over the camera when the ghost hits the player
	protected AttackSpriteAnimManager ghostAttackSprite;
	
	private GhostStats ghostStats;
	private LockOnManager lockOnManager;
	
	public GameObject LocalGhostRoot {
		get { return localGhostRoot; }
	}
	
	public GhostStats GhostStats {
		get {
			if (ghostStats == null) {
				ghostStats = GetComponent<GhostStats>();
			}
			return ghostStats;
		}
	}
	
	/// <summary>
	/// Found on first use, because the states that read it are built before the lock-on manager's
	/// own Init runs. Null when the scene has no object tagged LockOnManager.
	/// </summary>
	public LockOnManager LockOnManagerRef {
		get {
			if (lockOnManager == null) {
				GameObject lockOnObject = GameObject.FindGameObjectWithTag(GOTagDefines.LOCK_ON_MANAGER_TAG);
				if (lockOnObject != null) {
					lockOnManager = lockOnObject.GetComponent<LockOnManager>();
				}
			}
			return lockOnManager;
		}
	}
	
	public override void Init() {
		base.Init();
		
		GameObject attackSpriteObject = GameObject.FindGameObjectWithTag(GOTagDefines.ATTACK_SPRITE_TAG);
		if (attackSpriteObject != null) {
			ghostAttackSprite = attackSpriteObject.GetComponent<AttackSpriteAnimManager>();
		}
	}
	
	/// <summary>
	/// Turns the ghost's forward axis toward the main camera.
	/// </summary>
	public void LookAtCamera() {
		Camera mainCamera = Camera.main;
		if (mainCamera != null) {
			transform.LookAt(mainCamera.transform.position);
		}
	}
	
	/// <summary>
	/// The charge attack reached the player: show the slime over the camera.
	/// </summary>
	public void ShowAttackSprite() {
		if (ghostAttackSprite != null) {
			ghostAttackSprite.Show();
		}
	}
	
	/// <summary>
	/// Subclasses detach their listeners here after calling the base; the base holds nothing that
	/// needs releasing.
	/// </summary>
	protected virtual void OnDestroy() {
	}
}
