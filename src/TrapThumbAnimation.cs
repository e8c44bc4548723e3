/*
 * Loops a swipe-up hint while enabled. The thumb fades in small at initPosition, then slides to
 * endPosition with ease-out while it grows to full scale and the arrow fades in. Both then fade
 * out and stay hidden briefly. With the defaults, one cycle takes 0.3 + 1.0 + 0.3 + 0.5 = 2.1
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class TrapThumbAnimation : MonoBehaviour
{

	[SerializeField]
	private UISprite spriteThumb = null;
	[SerializeField]
	private UISprite spriteArrow = null;
	[SerializeField]
	private Vector3 initPosition = new Vector3(-63,-11,0);
	[SerializeField]
	private Vector3 endPosition = new Vector3(-63,490,0);
	[SerializeField]
	private float fadeInDuration = 0.3f;		
	[SerializeField]
	private float swipeUpDuration = 1.0f;		
	[SerializeField]
	private float invisibleDelay = 0.5f;		
	
	private Vector3 originalThumbScale = new Vector3(282, 311, 1);
	[SerializeField]
	private float endThumbScaleFactor = 0.6f;		
	
	private bool isAnimating = false;

	private void OnEnable()
	{
		if (spriteThumb) {
			isAnimating = true;
			StartCoroutine (StartAnimating());
		}
	}
	
	private void OnDisable()
	{
		// Clearing the flag ends the loop after the current pass; deactivating the object also
		// stops the coroutine.
		isAnimating = false;
	}
	
	private IEnumerator StartAnimating()
	{
		while (isAnimating) {
			spriteThumb.transform.localPosition = initPosition;
			// Each pass starts at 0.6 of full size, which is (169.2, 186.6, 0.6).
			spriteThumb.transform.localScale = originalThumbScale * endThumbScaleFactor;
			spriteThumb.color = spriteArrow.color = Color.clear;
			
			TweenColor.Begin(spriteThumb.gameObject, fadeInDuration, Color.white);
			yield return new WaitForSeconds(fadeInDuration);
			
			TweenColor.Begin(spriteArrow.gameObject, swipeUpDuration, Color.white);
			TweenPosition tween = TweenPosition.Begin(spriteThumb.gameObject, swipeUpDuration, endPosition);
			tween.method = UITweener.Method.EaseOut;
			TweenScale.Begin(spriteThumb.gameObject, swipeUpDuration, originalThumbScale);
			yield return new WaitForSeconds(swipeUpDuration);
			
			TweenColor.Begin(spriteThumb.gameObject, fadeInDuration, Color.clear);
			TweenColor.Begin(spriteArrow.gameObject, fadeInDuration, Color.clear);
			yield return new WaitForSeconds(fadeInDuration + invisibleDelay);
		}
	}
}
