/*
 * Plays a short feedback effect. It resets the label to opaque black at its rest scale, then
 * tweens this object to transparent while growing it by newScaleFactor over animDuration.
 */
using UnityEngine;

public class PictureTakingAnimation : MonoBehaviour 
{
    [SerializeField]
    private UILabel label;
    
    [SerializeField]
    private float animDuration = 1;

    [SerializeField]
    private float newScaleFactor = 2;

    private Color originalColor = Color.black;
    private Color transparentColor = new Color(0,0,0,0);
    private Vector3 originalScale = Vector3.zero;

    private void Start()
    {
        // Captured in Start; Animate called before Start would scale from zero.
        originalScale = this.transform.localScale;
    }

    public void Animate()
    {
        label.color = originalColor;
        TweenColor.Begin(this.gameObject, animDuration, transparentColor);
        this.transform.localScale = originalScale;
        // With the defaults, a scale of 1 grows to 2 over 1 second while fading out.
        TweenScale.Begin(this.gameObject, animDuration, originalScale * newScaleFactor);
    }

}
