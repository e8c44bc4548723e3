/*
 * Shows a left or right tilt icon with a two-step fade: the default icon fades to white, holds
 * briefly, then crossfades into the direction icon. FadeOutIcons fades the icons and the default
 * to clear before disabling them, and cancels any pending crossfade.
 */
using UnityEngine;
using System.Collections;

public class TiltIconManager : MonoBehaviour {
	
	[SerializeField]
	private UISprite iconLeftTilt;
	[SerializeField]
	private UISprite iconRightTilt;
	[SerializeField]
	private UISprite iconDefaultTilt;
	
	
	/// <summary>
	/// Keeps repeated FadeOutIcons calls from restarting the fade; FadeIn clears it.
	/// </summary>
	private bool isFadingOutIcons = false;
	[SerializeField]
	private float fadeInDuration = .7f;
	[SerializeField]
	private float fadeOutDuration = .5f;
	[SerializeField]
	private float crossFadeDuration = .5f;
	[SerializeField]
	private float defaultStayWhiteDuration = .1f;
	
	public void ShowLeftIcon() {
		ShowIcon(iconLeftTilt);
	}
	
	public void ShowRightIcon() {
		ShowIcon(iconRightTilt);
	}
	
	public void HideIconsNoFade() {
		iconLeftTilt.enabled = false;
		iconRightTilt.enabled = false;
	}
	
	public void FadeOutIcons() {
		if (!isFadingOutIcons) {
			isFadingOutIcons = true;
			// Cancels a running FadeIn so its delayed crossfade cannot turn an icon white again
			// during the fade-out.
			StopAllCoroutines();
			StartCoroutine(FadeOut(iconLeftTilt));
			StartCoroutine(FadeOut(iconRightTilt));
		}
	}
	
	private void ShowIcon(UISprite sprite) {
		// A sprite that is already enabled is left alone, so repeat calls do not restart its fade.
		if (!sprite.enabled) {
			iconDefaultTilt.enabled = true;
			sprite.enabled = true;
			StartCoroutine(FadeIn(sprite));
		}
	}
	
	private IEnumerator FadeOut(UISprite sprite) {
		if (sprite.enabled) {
			TweenColor tween = TweenColor.Begin(sprite.gameObject, fadeOutDuration, Color.clear);
			tween.method = UITweener.Method.EaseOut;
			tween = TweenColor.Begin(iconDefaultTilt.gameObject, fadeOutDuration, Color.clear);
			tween.method = UITweener.Method.EaseOut;
			yield return new WaitForSeconds(tween.duration);
			sprite.enabled = false;
			isFadingOutIcons = false;
		}
	}
	
	private IEnumerator FadeIn(UISprite sprite) {
		isFadingOutIcons = false;
		iconDefaultTilt.color = Color.clear;
		sprite.color = Color.clear;
		TweenColor tween = TweenColor.Begin(iconDefaultTilt.gameObject, fadeInDuration, Color.white);
		tween.method = UITweener.Method.EaseOut;
		// With the defaults the crossfade begins 0.7 + 0.1 = 0.8 s after the icon is shown and
		// lasts 0.5 s.
		yield return new WaitForSeconds(fadeInDuration + defaultStayWhiteDuration);
		tween = TweenColor.Begin(iconDefaultTilt.gameObject, crossFadeDuration, Color.clear);
		tween.method = UITweener.Method.EaseOut;
		tween = TweenColor.Begin(sprite.gameObject, crossFadeDuration, Color.white);
		tween.method = UITweener.Method.EaseOut;
	}
}
