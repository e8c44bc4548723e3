/*
 * Flies a projectile from where it was thrown toward a tagged target point, spinning on the way,
 * and then either hits the player or just disappears. Init caches the scene objects, hides the
 * projectile at once and listens for the post-battle transition, which destroys it. Throw re-arms
 * the projectile. Update advances an eased curve parameter and, near its end, snaps to the final
 * rotation and starts the hide. isMoving is the shared flag: HideCoroutine clears it, which stops
 * Update, and ResetProjectile sets it again.
 */
using UnityEngine;
using System.Collections;	

public class ProjectileMotion : BRATEVELBehaviour
{
	[SerializeField]
	private GameObject gameObjectToEnableOnImpact;
	[SerializeField]
	private bool isSpinning = true;
	[SerializeField]
	private float projectileSpinSpeed = 10.0f;
	[SerializeField]
	private Vector3 finalTargetRotation = new Vector3(321.0f,193.0f,0.0f);
	[SerializeField]
	private float motionSpeed = 0.05f;
	[SerializeField]
	private float timeOnScreenAfterImpact = 2.0f;
	
	private Vector3 originalPosition = Vector3.zero;
	private Transform targetPositionTransform = null;
	private readonly float maxCurrentTimeOnCurve = 0.99f;
	private float currentTimeOnCurve = 0.0f;
	private float motionTime;
	private Transform originalParent = null;
	
	private bool isMoving = true;
	
	private GhostAI ghostAI = null;
	private DifficultyStats.FreeMotionAttackingStats attackingStats = null;
	private ARCameraNoiseController cameraNoiseController = null;
	
	public void Throw()
	{
		// A projectile still showing an earlier hit has its pending hide stopped and is put back
		// under its original parent before reuse.
		if (!isMoving) {
			StopAllCoroutines ();
			ResetProjectile();
		}
		
		// Placed at the parent's origin; that world position becomes the start of the curve.
		transform.localPosition = Vector3.zero;
		originalPosition = transform.position;
		gameObject.SetActiveRecursively(true);
		if (gameObjectToEnableOnImpact != null) {
			gameObjectToEnableOnImpact.SetActiveRecursively(false);			
		}
	}
	
	private void Hide(float hideTimer)
	{
		StartCoroutine(HideCoroutine(hideTimer));
	}
	
	private void ResetProjectile()
	{
		isMoving = true;
		transform.parent = originalParent;
	}

	public override void Init ()
	{
		cameraNoiseController = GameObject.FindGameObjectWithTag(GOTagDefines.AR_CAMERA).GetComponentInChildren<ARCameraNoiseController>();
		
		originalPosition = transform.position;		
		targetPositionTransform = GameObject.FindGameObjectWithTag (GOTagDefines.PROJECTILE_TARGET_OFFSET_TAG).transform;
		originalParent = transform.parent;
		ghostAI = GameObject.FindGameObjectWithTag (GOTagDefines.GHOST_TAG).GetComponent<GhostAI> ();
		attackingStats = DifficultyManager.Instance.CurrentDifficulty.FreeMotionAttacking;

		// A zero timer skips the hit branch, so this only clears isMoving and deactivates the
		// projectile until the first Throw.
		Hide(0);
		
		BRATEVELEventManager.Instance.AddListener(TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
	}

	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
	}
	
	void Update ()
	{
		if(isMoving && targetPositionTransform) {
			motionTime += Time.deltaTime;
			// Each frame closes a growing share of the remaining gap to 1. With motionSpeed 0.05
			// and a 60 fps frame, the first step is only about 0.0008. Once motionSpeed *
			// motionTime reaches 1, at 20 seconds, Lerp lands on 1.
			currentTimeOnCurve = Mathf.Lerp (currentTimeOnCurve, 1.0f, motionSpeed * motionTime);
			if (currentTimeOnCurve >= maxCurrentTimeOnCurve) {
				transform.localRotation = Quaternion.Euler(finalTargetRotation);
				if (gameObjectToEnableOnImpact != null) {
					gameObjectToEnableOnImpact.SetActiveRecursively(true);	
				}
				// The curve state is cleared so the next throw starts at the beginning. The hide
				// coroutine clears isMoving before its first wait, so this branch runs once per
				// throw.
				currentTimeOnCurve = 0.0f;
				motionTime = 0.0f;
				Hide(timeOnScreenAfterImpact);
			} else {
				transform.position = BezierMotion.PointOnQuadraticCurve (originalPosition, originalPosition, originalPosition, targetPositionTransform.position, currentTimeOnCurve);
				if (isSpinning) {
					transform.RotateAround (Vector3.right, projectileSpinSpeed * Time.deltaTime);
				}
				
			}
		}
		
	}
	
	private IEnumerator HideCoroutine(float hideTimer)
	{
		// The projectile always stops and is deactivated; only while the ghost is visible does an
		// impact damage the player and stay on screen for the timer first.
		isMoving = false;
		if (hideTimer != 0f && ghostAI.IsVisible) {
			cameraNoiseController.EnableNoise(true);
			// Parenting to the main camera keeps the projectile fixed on screen while the hit is
			// shown.
			transform.parent = Camera.main.transform;
			BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.PROJECTILE_HIT_START);
			BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.DAMAGE_PLAYER, attackingStats.AttackDamageProjectile);
			ghostAI.ShowRedEdgeSprite ();
			yield return new WaitForSeconds(hideTimer);
		}
		cameraNoiseController.EnableNoise (false);
		ResetProjectile ();
		gameObject.SetActiveRecursively (false);			
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.PROJECTILE_HIT_END);
	}

	private bool TransitionToPostBattle(object obj)
	{
		Destroy (gameObject);
		return false;
	}
}
