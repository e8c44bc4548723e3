/*
 * Animates the prestige stamp: it starts three times larger, fades its sprites to white and
 * shrinks to normal size. Particles and a sound play near the end, and the done collider is
 * enabled after a delay.
 */
using UnityEngine;
using System.Collections;

public class PrestigeUIManager : MonoBehaviour {

	[SerializeField]
	private GameObject stamp;
	[SerializeField]
	private Collider doneCollider;
	[SerializeField]
	private GameObject effects;

	private AudioManager audioManager;

	[SerializeField]
	private float enableColliderDealy = 1f;

	
	[SerializeField]
	private float stampFadeDuration=0.2f;
	[SerializeField]
	private float stampScaleDuration=0.8f;
	
	private Vector3 largeStampScale=new Vector3(3f,3f,1f);
	
	void Start() {
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		// The effects stay hidden until TriggerParticles enables them.
		effects.SetActiveRecursively(false);
	}
	
	private void BarAnimationFinish(){
		StampDown();
		StartCoroutine(EnableCollider());
	}
	
	private IEnumerator EnableCollider () {
		yield return new WaitForSeconds (enableColliderDealy);
		doneCollider.enabled = true;
		audioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_SLOW);
	}
	
	private void StampDown(){
		// The start scale is 3 on x and y, and the 0.8 s EaseIn scale tween brings it back to 1.
		stamp.transform.localScale=largeStampScale;
		foreach(UISprite stampSprite in stamp.GetComponentsInChildren<UISprite>()){
			TweenColor tc=TweenColor.Begin(stampSprite.gameObject,stampFadeDuration,Color.white);
			tc.callWhenFinished=string.Empty;
			tc.eventReceiver=null;
		}
		TweenScale ts=TweenScale.Begin(stamp,stampScaleDuration,Vector3.one);
		ts.steeperCurves=true;
		ts.method=UITweener.Method.EaseIn;
		ts.eventReceiver=null;
		ts.callWhenFinished=string.Empty;
		
		StartCoroutine(TriggerParticles());
	}
	
	private IEnumerator TriggerParticles(){
		// Waits 0.2 s less than the scale tween (0.6 s with the defaults), so the particles start
		// just before the stamp lands.
		yield return new WaitForSeconds(stampScaleDuration-0.2f);
		effects.SetActiveRecursively(true);
		foreach(ParticleSystem pSystem in effects.GetComponentsInChildren<ParticleSystem>()){
			pSystem.Play();
		}
		audioManager.PlayAudio(AudioManager.LEVEL_UP);
	}
}
