/*
 * Starts the inherited fade-in and, when that tween finishes, invokes the delegate passed to
 * FadeIn by naming FadeInDone as the tween's callback.
 */
using UnityEngine;

public class MainTransitionSprite : TransitionSprite
{
	private FadeInCompleteDelegate fadeInCompleteDelegate;
	
	private string callBackMethodName = "FadeInDone";
	
	public TweenColor FadeIn(FadeInCompleteDelegate del)
	{
		fadeInCompleteDelegate = del;
		
		TweenColor tween = FadeIn();
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = callBackMethodName;
		
		return tween;
	}
	
	private void FadeInDone()
	{
		fadeInCompleteDelegate.Invoke();
	}
}
