/*
 * Records the sprite's starting colour in Awake and tweens between it and a fully transparent
 * copy, returning the TweenColor that TweenColor.Begin starts.
 */
using UnityEngine;

public class TransitionSprite : MonoBehaviour
{
	[SerializeField] protected float shortFadeOutTime	= 1.0f;
	[SerializeField] protected float shortFadeInTime 	= 0.2f;
	
	protected Color originColor = Color.white;
	private Color transparent;
	
	private UISprite sprite;
	
	void Awake()
	{
		sprite = GetComponent<UISprite>();
		
		// Awake must run before any fade call, since sprite and both colours are set here.
		originColor = sprite.color;
		transparent = originColor;
		transparent.a = 0;
	}
	
	public void FadeOutImmediate() {
		sprite.color = transparent;
	}
	
	public TweenColor FadeOut()
	{
		return TweenColor.Begin(gameObject, shortFadeOutTime, transparent);
	}
	
	public TweenColor FadeIn()
	{
		return TweenColor.Begin(gameObject, shortFadeInTime, originColor);
	}
}
