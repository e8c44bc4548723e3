using UnityEngine;

/*----------------------------------------------------------------
*  file: SpriteTweenPositioning.cs
* 
*  desc: this class animates a sprite from one local position to another. 
*----------------------------------------------------------------*/
public class SpriteTweenPositioning : MonoBehaviour {

    [SerializeField] private Vector3 FromPosition = Vector3.zero;
    [SerializeField] private Vector3 ToPosition = Vector3.zero;
    
    [SerializeField] private float duration = 1.0f;
    
    public void Animate() {
        // Snaps to FromPosition first so each call replays the full move, even while an earlier
        // tween runs.
        transform.localPosition = FromPosition;
        TweenPosition.Begin(gameObject, duration, ToPosition);
    }
}
