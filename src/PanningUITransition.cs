/*
 * On a click, slides each moving object horizontally to the x of a target object while
 * cross-fading two sprite sets. A flag blocks new clicks until a position tween reports it has
 * finished. Fade-in sprites wait animationDelay before they start tweening, so both fades last the
 * duration minus the delay.
 */
using UnityEngine;
using System.Collections;

public class PanningUITransition : MonoBehaviour {
	
	private bool animating = false;
	
	[SerializeField]
	private GameObject[] movingObjects;
	[SerializeField]
	private GameObject shiftToObject;
	
	[SerializeField]
	private bool locked = false;
	public bool Locked
	{
		get { return locked; }
		set { locked = value; }
	}
	
	[SerializeField]
	private UISprite[] fadeInOnTransition;
	[SerializeField]
	private UISprite[] fadeOutOnTransition;
	
	[SerializeField]
	private float animationDuration = 1.0f;
	[SerializeField]
	private float animationDelay = 0.32f;
	
	void OnClick()
	{
		// Clicks are ignored while a slide is running, or while Locked has been set from outside.
		if( animating != true && Locked == false )
		{
			animating = true;
			
			foreach( GameObject go in movingObjects )
			{
				Vector3 gotoPosition = go.transform.localPosition;
				// Only x changes. Each object keeps its own y and z.
				gotoPosition.x = shiftToObject.transform.localPosition.x;
				
				TweenPosition tween = TweenPosition.Begin( go, animationDuration, gotoPosition );
				// Each moving object's tween calls WhenFinished, and whichever reports first
				// clears animating.
				tween.eventReceiver = this.gameObject;
				tween.callWhenFinished = "WhenFinished";
			}
			
			foreach( UISprite sprite in fadeInOnTransition )
			{
				// Fade-in sprites are made invisible at once, so they stay hidden during the
				// delay.
				sprite.color = Color.clear;
				StartCoroutine( StartAfterDelay( sprite.gameObject, Color.white ));
			}
			
			foreach( UISprite sprite in fadeOutOnTransition )
			{
				TweenColor.Begin( sprite.gameObject, animationDuration-animationDelay, Color.clear );
			}
		}
	}
	
	IEnumerator StartAfterDelay( GameObject go, Color c )
	{
		yield return new WaitForSeconds(animationDelay);
		TweenColor.Begin( go, animationDuration-animationDelay, c );
	}
	
	void WhenFinished()
	{
		animating = false;
	}
	
}
