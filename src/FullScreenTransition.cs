/*
 * Fades the screen to black when the transition-to-post-battle event arrives, then asks the scene
 * manager to load the post-battle scene. The listener starts a coroutine that activates the tween
 * object, sets its sprite to the starting colour, tweens it to black and waits out the same
 * duration before the scene change.
 */
using UnityEngine;
using System.Collections;

/*----------------------------------------------------------------
*  file: FullScreenTransition.cs
*
* desc: this class implements the tween color animations available for usage in the game.
*   Plays the animation that dimms the screen when transitioning from battle to results screen.
*----------------------------------------------------------------*/
public class FullScreenTransition : MonoBehaviour {

    [SerializeField] private TweenColor tweenColorComponent;
    private bool isPostBattleTransitionStarted = false;
    [SerializeField] private Color initialPostBattleTransitionColor = new Color(1, 1, 1, 0.8f);
    [SerializeField] private float postBattleTransitionDuration = 0.5f;
    
    private void Start() {
        BRATEVELEventManager.Instance.AddListener( TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        
    }

    private void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener( TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
    }
    
    private IEnumerator PlayTransitionToPostBattleAnimation() {
        // The flag is never cleared, so only the first event plays the fade and changes scene;
        // later events start a coroutine that does nothing.
        if(!isPostBattleTransitionStarted) {
            isPostBattleTransitionStarted = true;
            tweenColorComponent.gameObject.SetActiveRecursively(true);
            // Setting the sprite colour first makes the fade start from
            // initialPostBattleTransitionColor, which defaults to white at 0.8 alpha.
            tweenColorComponent.gameObject.GetComponentInChildren<UISprite>().color = initialPostBattleTransitionColor;
            TweenColor.Begin(tweenColorComponent.gameObject, postBattleTransitionDuration, Color.black);
            // The wait matches the tween duration, so the scene changes once the fade has reached
            // black.
            yield return new WaitForSeconds(postBattleTransitionDuration);
            SceneManager.Instance.TransitionToPostBattle();
        }
    }
    
    bool TransitionToPostBattle(object obj) {
        StartCoroutine(PlayTransitionToPostBattleAnimation());
        return false;
    }
}
