/*
 * Moves the trap through throw, slide, open, capture and close. THROW_TRAP activates the trap and
 * sets trapThrown, so Update eases it toward trapSlidedTransform. Within one unit, GoToTrap stores
 * that spot, eases the trap back to its starting local position, opens it and, after a delay,
 * queues TRANSITION_TO_TRAP. When the ghost's collider enters the trigger, the ghost is hidden.
 * EndTrapScene then eases the trap back out to the stored spot, turns off the lightning beam,
 * closes the trap and, after another delay, triggers TRANSITION_TO_POST_BATTLE.
 */
using UnityEngine;
using System;
using System.Collections;

public class TrapController : BRATEVELBehaviour
{
	/// <summary>
	/// One inspector entry holds an Animation and the clip to play on it. It also holds an optional
	/// particle system or renderer to switch on with the clip, and whether that switch is allowed
	/// on last-gen devices.
	/// </summary>
	[Serializable]
	private class AnimClipWithNameStruct {
		[SerializeField]
		private Animation animationComponent = null;	
		[SerializeField]
		private string clipName = null;
		[SerializeField]
		private Component componentThatAnimates = null;
		[SerializeField]
		private bool isAllowedOnLowEnd = false;
		public Animation AnimationComponent {
			get { return this.animationComponent; }
		}
		public string ClipName {
			get { return this.clipName; }
		}
		public Component ComponentThatAnimates {
			get { return this.componentThatAnimates; }
		}
		public bool IsAllowedOnLowEnd {
			get { return this.isAllowedOnLowEnd; }
		}
	}

	[SerializeField]
	private AnimClipWithNameStruct[] openAnimArray = null;		
	[SerializeField]
	private AnimClipWithNameStruct[] closeAnimArray = null;		
	[SerializeField]
	private GameObject beam = null;
	[SerializeField]
	private float zoomSpeed = 0.1f;	
	[SerializeField]
	private float slideSpeed = 0.1f;	
	[SerializeField]
	private Transform trapSlidedTransform = null;
	[SerializeField]
	private float delayFromSlideToTrapGameplay = 2.0f;
	[SerializeField]
	private float delayFromTrapCloseToTransition = 2.0f;
	
	private GameObject ghost = null;
	private GameObject trapFX = null;
	private GameObject lightningBeam = null;
	
	private bool trapThrown = false;
	private float minSlidedDistanceToTarget = 1f;
	
	private AudioManager audioManager = null;		
	
	private bool zoomingCamera = false;
	private float zoomTime = 0f;
	private Vector3 originalLocalPos = Vector3.zero;
	private Vector3 slidedLocalPos = Vector3.zero;
	private Vector3 targetLocalPosition = Vector3.zero;

	private float slideTime = 0f;

	private void Awake(){
		lightningBeam = GameObject.Find(GONameDefines.LIGHTNING_BEAM);
		trapFX = GameObject.FindGameObjectWithTag (GOTagDefines.TRAP_FX_TAG);
		trapFX.SetActiveRecursively (false);
	}
	
	public override void Init ()
	{
		BRATEVELEventManager.Instance.AddListener (ThrowTrap, BRATEVELEventDefines.THROW_TRAP);
		audioManager = GameObject.FindGameObjectWithTag (GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager> ();
		originalLocalPos = transform.localPosition;
		
		// The open effects stay hidden until OpenTrap switches them on.
		DisableAnimatedComponents(openAnimArray);
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (ThrowTrap, BRATEVELEventDefines.THROW_TRAP);
	}
	

	void Update ()
	{
		if (zoomingCamera) {
			zoomTime += Time.deltaTime;
			// Hermite starts again from the current position every frame, so the move eases in.
			// Zooming stops once the trap is within one unit of the target.
			transform.localPosition = MathFx.Hermite(transform.localPosition, targetLocalPosition, zoomTime * zoomSpeed);
			if (Vector3.Distance (transform.localPosition, targetLocalPosition) < minSlidedDistanceToTarget) {
				zoomingCamera = false;
				zoomTime = 0f;
			}
		}
		
		if (trapThrown) {
			slideTime += Time.deltaTime;
			// The slide has no stop of its own: TestOpenTrap clears trapThrown once the trap is
			// within one unit.
			transform.localPosition = MathFx.Hermite(transform.localPosition, trapSlidedTransform.localPosition, slideSpeed * slideTime);
			TestOpenTrap();
		}
	}
	
	private void EnableComponent(Component componentThatAnimates, bool isEnabled)
	{
		if (componentThatAnimates != null) {
			// Particle systems have their emission toggled and renderers their visibility; null
			// entries and other component types are skipped.
			if (componentThatAnimates is ParticleSystem) {
				((ParticleSystem)componentThatAnimates).enableEmission = isEnabled;
			} else if (componentThatAnimates is Renderer) {
				((Renderer)componentThatAnimates).enabled = isEnabled;
			}
		}
	}
	
	private void DisableAnimatedComponents(AnimClipWithNameStruct[] animArray)
	{
		foreach (AnimClipWithNameStruct animClipWithName in animArray) {
			EnableComponent(animClipWithName.ComponentThatAnimates, false);
		}
	}
	
	private void PlayTrapAnimations(AnimClipWithNameStruct[] animArray)
	{
		bool isLastGen = QualitySettingsManager.Instance.IsLastGen ();
		foreach (AnimClipWithNameStruct animClipWithName in animArray) {
			// On last-gen devices only entries flagged for low end get their component switched
			// on, but every clip is still played.
			if ((isLastGen && animClipWithName.IsAllowedOnLowEnd) || !isLastGen){
				EnableComponent(animClipWithName.ComponentThatAnimates, true);
			}
			animClipWithName.AnimationComponent.Play(animClipWithName.ClipName);
		}
	}

	public void OpenTrap()
	{
		ghost = GameObject.FindGameObjectWithTag (GOTagDefines.GHOST_TAG);		
		audioManager.PlayAudioQueued (AudioManager.TRAP_OPEN, AudioManager.TRAP_LOOP);
		PlayTrapAnimations(openAnimArray);
	}

	public void CloseTrap()
	{
		audioManager.StopAudio (AudioManager.TRAP_LOOP);
		audioManager.PlayAudio (AudioManager.TRAP_CLOSE);
		PlayTrapAnimations(closeAnimArray);
	}

	private bool ThrowTrap(object obj)
	{
		GameObject.FindGameObjectWithTag (GOTagDefines.MENUS_AUDIO_MANAGER).GetComponentInChildren<AudioManager> ().PlayAudio (AudioManager.MARKER_SOUND);
		gameObject.SetActiveRecursively (true);
		trapThrown = true;
		return false;
	}

	private void TestOpenTrap()
	{
		if (Vector3.Distance (transform.localPosition, trapSlidedTransform.localPosition) < minSlidedDistanceToTarget) {
			trapThrown = false;
			StartCoroutine(GoToTrap());
		}
	}

	private IEnumerator GoToTrap()
	{
		// Remembered so the zoom-out after capture returns the trap to this spot.
		slidedLocalPos = transform.localPosition;
		ZoomInCamera();
		OpenTrap ();
		
		yield return new WaitForSeconds (delayFromSlideToTrapGameplay);
		
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.TRANSITION_TO_TRAP);
	}
	
	private IEnumerator EndTrapScene()
	{
		ZoomOutCamera ();
		lightningBeam.SetActiveRecursively (false);
		CloseTrap ();
		
		yield return new WaitForSeconds (delayFromTrapCloseToTransition);
		
		BRATEVELEventManager.Instance.TriggerEvent (BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
	}

	private void ZoomInCamera()
	{
		zoomingCamera = true;
		// Zooming in targets the original local position and undoes the slide; ZoomOutCamera
		// targets the stored slid position instead.
		targetLocalPosition = originalLocalPos;
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP);
	}
	
	private void ZoomOutCamera()
	{
		zoomingCamera = true;
		targetLocalPosition = slidedLocalPos;
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.ZOOM_OUT_CAMERA_POSTTRAP);
	}
	

	private void OnTriggerEnter(Collider other)
	{
		// The ghost is looked up at the first entry, even before the trap opens, and kept: once
		// hidden, a search by tag no longer finds it.
		if (ghost == null) {
			ghost = GameObject.FindGameObjectWithTag (GOTagDefines.GHOST_TAG);
		}
		// If this ghost can't be trapped, any collider entering turns this trigger off and nothing
		// is queued.
		if (!ghost.GetComponent<GhostStats>().CanTrapGhost){
			this.collider.enabled = false;
			return;
		}
		
		if (other.gameObject.tag == GOTagDefines.GHOST_COLLIDER_TAG) {
			BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.TRAP_COLLIDED);
			// The ghost is deactivated right after the event is queued, and the rest of the
			// scene's end runs on its own timer.
			ghost.SetActiveRecursively (false);
			StartCoroutine (EndTrapScene());
		}
	}
}
