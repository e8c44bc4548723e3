/*
 * Shows one randomly picked sprite from spriteList and starts the child tween on entering the clip
 * window, and hides the sprite when the window ends.
 */
using UnityEngine;

public class RandomSpriteAnimationFollower : BaseAnimationFollower {
	[SerializeField]
	UISprite[] spriteList;
	
	[SerializeField]
	string parentTag = "Ghost";
	
	/// <summary>
	/// -1 means no sprite is shown. Because the hooks repeat every frame, this guard keeps one pick
	/// per window and allows a fresh pick next time.
	/// </summary>
	int spriteIndex = -1;
	
	protected override void Start() {
		parentGO = GameObject.FindGameObjectWithTag( parentTag );
		base.Start();
	}
	
	protected override void EnableComponent() {
		if( spriteIndex == -1 ) {
			spriteIndex = NGUITools.RandomRange(0, spriteList.Length - 1);
			UISprite sprite = spriteList[ spriteIndex ];
			sprite.enabled = true;
			
			SpriteTweenPositioning tweener = GetComponentInChildren< SpriteTweenPositioning >();
			tweener.Animate();
		}
	}
	
	protected override void DisableComponent() {
		if( spriteIndex != -1 ) {
			UISprite sprite = spriteList[ spriteIndex ];
			sprite.enabled = false;
			spriteIndex = -1;
		}
	}
}
