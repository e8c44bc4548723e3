using UnityEngine;
using System.Collections;

/*----------------------------------------------------------------
*  file: RedEdgeImpactManager.cs
* 
*  desc: this class is responsible for showing a red flashing color animation over the screen.
*   It is used to indicate that the player is receiving damage.
*----------------------------------------------------------------*/
public class RedEdgeImpactManager : MonoBehaviour {
    [SerializeField] private UISprite[] redEdgeSprites;
    private bool isFlashing = false;
    
    [SerializeField] private float flashTime = 1.2f;
    [SerializeField] private float flashPeriod = 0.2f;
    [SerializeField] private float fadeOutTime = 0.6f;
    
    private Color transparent = new Color(1, 1, 1, 0);
    
    private void Start() {
        BRATEVELEventManager.Instance.AddListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
    }

    private void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
    }
    
    public void Show() {
        StopAllCoroutines();
        StartCoroutine(FlashOnScreen());
    }
    
    /// <summary>
    /// Each sprite ping-pongs between white and transparent every flashPeriod for flashTime
    /// seconds, then fades out over fadeOutTime and is disabled.
    /// </summary>
    private IEnumerator FlashOnScreen() {
        // The flag limits pause handling to when a flash is running.
        isFlashing = true;
        foreach(UISprite sprite in redEdgeSprites) {
            sprite.enabled = true;
            // The color resets to white on each call, so a new hit restarts the flash from full
            // strength.
            sprite.color = Color.white;
            TweenColor tweenColor = TweenColor.Begin(sprite.gameObject, flashPeriod, transparent);
            tweenColor.style = UITweener.Style.PingPong;    
        }
        yield return new WaitForSeconds(flashTime);
        foreach(UISprite sprite in redEdgeSprites) {
           // Starting a new tween on the same object replaces the ping-pong with a single fade to
           // transparent.
           TweenColor.Begin(sprite.gameObject, fadeOutTime, transparent);
        }
        yield return new WaitForSeconds(fadeOutTime);
        foreach(UISprite sprite in redEdgeSprites) {
            sprite.enabled = false;
        }
        // A second Show during a flash stops this coroutine and starts the flash again, so only
        // the last one clears the flag and disables the sprites.
        isFlashing = false;
    }
    
    /// <summary>
    /// While paused, the color tweens are disabled so the flash freezes; the WaitForSeconds timers
    /// in the coroutine still depend on the time scale.
    /// </summary>
    private bool BattlePaused(object isPausedObj) {
        if(isFlashing) {
            bool isPaused = (bool)isPausedObj; 
            if(isPaused) {
                EnableTweens(false);
            } else {
                EnableTweens(true);
            }
        }
        return false;
    }
    
    private void EnableTweens(bool isEnabled) {
        // Searches all children, so any other TweenColor under this object is paused and resumed
        // as well.
        TweenColor[] tweenColorComponents = gameObject.GetComponentsInChildren<TweenColor>();
        foreach(TweenColor tweenColorComponent in tweenColorComponents) {
            tweenColorComponent.enabled = isEnabled;  
        }
    }
}
