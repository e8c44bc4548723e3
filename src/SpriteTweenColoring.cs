/*
 * Restarts a colour tween on this object's sprite each time the sprite goes from disabled to
 * enabled. Animate first sets the sprite to FromColor, then tweens it to ToColor with the
 * configured style and duration.
 */
using UnityEngine;

/*----------------------------------------------------------------
*  file: SpriteTweenColoring.cs
* 
*  desc: this class is responsible for startin a color animation
*----------------------------------------------------------------*/
[RequireComponent (typeof (UISprite))] 
public class SpriteTweenColoring : MonoBehaviour {
    
    [SerializeField] private Color FromColor = Color.white;
    [SerializeField] private Color ToColor = Color.white;
    [SerializeField] private UITweener.Style style;
    [SerializeField] private float duration = 1.0f;

    private UISprite sprite;
    private bool isSpriteEnabled = false;
    
    private void Start() {
        sprite = gameObject.GetComponent<UISprite>();
    }

    private void Update() {
        // Because isSpriteEnabled starts false, a sprite that is already enabled animates on the
        // first Update.
        if(sprite.enabled && !isSpriteEnabled) {
            Animate();    
        }
        isSpriteEnabled = sprite.enabled;
    }
    
    public void Animate() {
        sprite.color = FromColor;
        TweenColor tweenComponent = TweenColor.Begin(gameObject, duration, ToColor);
        tweenComponent.style = style;
    }
}
