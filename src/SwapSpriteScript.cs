/*
 * Cross-fades two sprites back and forth. Begin makes the first opaque and the second clear, then
 * starts ping-pong, ease-in-out colour tweens toward the opposite colours. They loop until Stop
 * disables each sprite's TweenColor.
 */
using UnityEngine;

public class SwapSpriteScript : MonoBehaviour {
    
    [SerializeField]
    private UISprite spriteOne;
    [SerializeField]
    private UISprite spriteTwo;

    [SerializeField]
    private float duration;

    public void Begin()
    {
        spriteOne.color = Color.white;
        spriteTwo.color = Color.clear;

        TweenColor tween = TweenColor.Begin(spriteOne.gameObject, duration, Color.clear);
        tween.style = UITweener.Style.PingPong;
        tween.method = UITweener.Method.EaseInOut;
        tween = TweenColor.Begin(spriteTwo.gameObject, duration, Color.white);
        tween.style = UITweener.Style.PingPong;
        tween.method = UITweener.Method.EaseInOut;
    }

    public void Stop()
    {
        TweenColor tween = spriteOne.GetComponent<TweenColor>();
        // A sprite that was never tweened has no TweenColor, so GetComponent returns null and that
        // sprite is skipped.
        if (tween != null)
        {
            tween.enabled = false;
        }
        tween = spriteTwo.GetComponent<TweenColor>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }
}
