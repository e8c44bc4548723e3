// Stand-in for NGUI's UISpriteAnimation (own code written from the game's callers, not NGUI's source): the state of
// a sprite animation (its frames in mSpriteNames, mFPS frames a second) on the UISprite of its object; the game's
// UISpriteAnimationEx, its only kind here, advances the frames.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour {
	[SerializeField] protected int mFPS = 30;
	// The frames' sprite names, in order. NGUI lists them from the sprite's atlas; there is no atlas here, so the
	// host fills this list (a serialized value, set as the scene or prefab had its frames).
	[SerializeField] protected List<string> mSpriteNames = new List<string>();
	protected UISprite mSprite;
	// Time gathered towards the next frame.
	protected float mDelta = 0f;
	// The frame shown.
	protected int mIndex = 0;

	void Start() {
		mSprite = GetComponent<UISprite>();
	}
}
