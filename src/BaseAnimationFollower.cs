/*
 * Watches one named clip on an Animation under parentGO. Each frame it calls the subclass's enable
 * or disable hook, depending on whether the clip's normalized time lies inside the startTime to
 * endTime window.
 */
using UnityEngine;

public abstract class BaseAnimationFollower : MonoBehaviour {

	[SerializeField]
	protected GameObject parentGO;
	
	[SerializeField]
	protected string clipName;
	
	[SerializeField]
	protected string animGameObjectName = string.Empty;
	
	[SerializeField]
	protected float startTime;
	
	[SerializeField]
	protected float endTime = 1.0f;
	
	protected Animation anim;
	
	protected bool lastFrameWasPlaying;
	
	protected virtual void Start () {
		// With no name, the first Animation under parentGO is used; otherwise the first whose
		// GameObject name matches. If none match, anim stays null and Update does nothing.
		if( string.IsNullOrEmpty( animGameObjectName ) ) {
			anim = parentGO.GetComponentInChildren<Animation>();
		} else {
			Animation[] animComps = parentGO.GetComponentsInChildren< Animation >();
			foreach( Animation animComp in animComps ) {
				if( animComp.name == animGameObjectName ) {
					anim = animComp;
					break;
				}
			}
		}
	}
	
	protected virtual void Update () {
		if( anim == null ) return;
		
		if( anim.IsPlaying( clipName ) ) {
			// Both bounds are exclusive: with 0.2 and 0.8, time 0.5 enables and exactly 0.8
			// disables. The hooks repeat every frame while the clip plays.
			if( anim[ clipName ].normalizedTime > startTime && anim[ clipName ].normalizedTime < endTime ) {
				EnableComponent();
			} else {
				DisableComponent();
			}
		} else if( lastFrameWasPlaying ) {
			DisableComponent();
		}
		
		lastFrameWasPlaying = anim.IsPlaying( clipName );
	}
	
	protected abstract void EnableComponent();
	
	protected abstract void DisableComponent();
}
