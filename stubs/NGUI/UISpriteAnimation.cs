// Stand-in for NGUI's UISpriteAnimation (own code written from the game's callers, not NGUI's source): shows the
// frames in mSpriteNames one after another on the UISprite of its object, mFPS frames a second, looping.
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

	void Update() {
		if (mSpriteNames.Count < 2 || mFPS <= 0 || mSprite == null) {
			return;
		}
		mDelta += Time.deltaTime;
		float period = 1f / mFPS;
		if (period < mDelta) {
			// The time past the frame's end counts towards the next one.
			mDelta -= period;
			mIndex = (mIndex + 1) % mSpriteNames.Count;
			mSprite.spriteName = mSpriteNames[mIndex];
			mSprite.MakePixelPerfect();
		}
	}
}
