/*
 * Runs the trap-throw button. Start records the colour of the first sliced sprite under the button
 * parent with alpha forced to 1 and 0, then hides the button and tutorial and disables the
 * collider. The enable-trap-buttons event starts a sequence: the trap icon fades and bounces in,
 * three lights fade in and begin flickering, then the tutorial appears and the collider turns on.
 * A vertical drag beyond minDragOffset, or the automatic drag after autoDeployDelay seconds,
 * queues THROW_TRAP and fades the elements out.
 */
using UnityEngine;
using System.Collections;

public class TrapButtonClick : MonoBehaviour {
	[SerializeField]
	private GameObject trapTutorialParent;
	[SerializeField]
	private GameObject trapButtonParent;
	[SerializeField]
	private GameObject trapIconGO;
	[SerializeField]
	private GameObject traplight1GO;
	[SerializeField]
	private GameObject trapLight2GO;
	[SerializeField]
	private GameObject traplight3GO;
	private Color endTrapColor;
	private Color beginTrapColor;
	[SerializeField]
	private BoxCollider boxCollider;
	private bool isTrapDeployed;
	[SerializeField]
	private float autoDeployDelay = 7.0f;
		
	private float trapFadeInDuration = 0.2f; 
	private float trapScaleDownDuration = 0.1f; 
	private Vector3 fadeInTrapScale = new Vector3(1.1f, 1.1f, 1.1f);
	
	private float lightFadeInDuration = 0.1f;
	private Color flikerLightColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	private Vector3 flickerLightScale = new Vector3(1.3f, 1.3f, 1.3f);
	private float flickerLightDuration = 0.1f;

	private Color transparent = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private float trapFadeOutDuration = 0.3f;
	
	private float minDragOffset = 20.0f;
	
	
	private void Start () {
		BRATEVELEventManager.Instance.AddListener(PowerupDisabledTransitionToPreTrap, BRATEVELEventDefines.ENABLE_TRAP_BUTTONS);
		endTrapColor = trapButtonParent.GetComponentInChildren<UISlicedSprite>().color;
		endTrapColor.a = 1.0f;
		beginTrapColor = trapButtonParent.GetComponentInChildren<UISlicedSprite>().color;
		beginTrapColor.a = 0.0f;
		DisableTrap();
	}
	
	private void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener(PowerupDisabledTransitionToPreTrap, BRATEVELEventDefines.ENABLE_TRAP_BUTTONS);
	}
	
	private void OnDrag(Vector2 delta) {
		// isTrapDeployed is set only here and never cleared, so THROW_TRAP is queued at most once
		// per instance. A drag that is mostly horizontal does nothing, since only delta.y is
		// checked.
		if (isTrapDeployed == false && Mathf.Abs(delta.y) > minDragOffset)
		{
			isTrapDeployed = true;
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.THROW_TRAP);
			FadeOutTrapElements();
		}
	}
	
	private void DisableTrap() {
		trapButtonParent.SetActiveRecursively(false);
		trapTutorialParent.SetActiveRecursively(false);
		boxCollider.enabled = false;
	}
	
	private void FadeOutTrapElements() {
		// The collider goes off before the fades start, so the fading button no longer takes
		// input.
		boxCollider.enabled = false;
		TweenColor.Begin(trapIconGO, trapFadeOutDuration, transparent);
		TweenColor.Begin(traplight1GO, trapFadeOutDuration, transparent);
		TweenColor.Begin(trapLight2GO, trapFadeOutDuration, transparent);
		TweenColor.Begin(traplight3GO, trapFadeOutDuration, transparent);
		trapTutorialParent.SetActiveRecursively(false);
	}
	
	private IEnumerator AnimateTrapElements() {
		trapIconGO.SetActiveRecursively(true);
		TweenColor.Begin(trapIconGO, trapFadeInDuration, Color.white);
		TweenScale.Begin(trapIconGO, trapFadeInDuration, fadeInTrapScale);

		// Timing: the icon grows to 1.1 over 0.2 s, then the lights fade in while the icon shrinks
		// back over 0.1 s, then the flicker runs for 0.1 s. That makes about 0.4 s in all before
		// the tutorial and collider are on.
		yield return new WaitForSeconds(trapFadeInDuration);
		traplight1GO.SetActiveRecursively(true);
		trapLight2GO.SetActiveRecursively(true);
		traplight3GO.SetActiveRecursively(true);
		TweenColor.Begin(traplight1GO, lightFadeInDuration, Color.white);
		TweenColor.Begin(trapLight2GO, lightFadeInDuration, Color.white);
		TweenColor.Begin(traplight3GO, lightFadeInDuration, Color.white);
		
		TweenScale.Begin(trapIconGO, trapScaleDownDuration, Vector3.one);

		yield return new WaitForSeconds(trapScaleDownDuration);
		// PingPong keeps each light going back and forth every 0.1 s between its current look and
		// half alpha at scale 1.3.
		TweenColor.Begin(traplight1GO, flickerLightDuration, flikerLightColor).style = UITweener.Style.PingPong;
		TweenScale.Begin(traplight1GO, flickerLightDuration, flickerLightScale).style = UITweener.Style.PingPong;
		TweenColor.Begin(trapLight2GO, flickerLightDuration, flikerLightColor).style = UITweener.Style.PingPong;
		TweenScale.Begin(trapLight2GO, flickerLightDuration, flickerLightScale).style = UITweener.Style.PingPong;
		TweenColor.Begin(traplight3GO, flickerLightDuration, flikerLightColor).style = UITweener.Style.PingPong;
		TweenScale.Begin(traplight3GO, flickerLightDuration, flickerLightScale).style = UITweener.Style.PingPong;
		yield return new WaitForSeconds(flickerLightDuration);
		trapTutorialParent.SetActiveRecursively(true);
		boxCollider.enabled = true;
		yield return new WaitForSeconds(autoDeployDelay);
		// Simulates a drag of twice minDragOffset (40 units) on each axis, so the trap is thrown
		// without input. If the player has already thrown it, this does nothing.
		OnDrag(new Vector2(minDragOffset*2.0f, minDragOffset*2.0f));
	}

	/// <summary>
	/// Each event starts a new sequence without stopping any earlier one.
	/// </summary>
	private bool PowerupDisabledTransitionToPreTrap(object obj) 
	{
		StartCoroutine(AnimateTrapElements());
		return false;
	}
}
