/*
 * Extends the NGUI sprite animation so that the frame at index 1 can use its own frame rate. The
 * animation can also run once and then deactivate its object, and pixel-perfect resizing after
 * each frame is optional. Frames advance only in play mode and only when there is more than one
 * sprite name.
 */
using UnityEngine;

/// <summary>
/// Sprite animation should be attached to the sprite that you want to animate.
/// All it does is cycles through the specified sprites at a given framerate.
/// </summary>

[RequireComponent(typeof(UISprite))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Extentions/UI/Sprite Animation")]
public class UISpriteAnimationEx : UISpriteAnimation
{
    [SerializeField]
    private bool mIsSingleRun = false;
    [SerializeField]
    private bool mIsPixelPerfect = true;
    [SerializeField]
    private int mFirstFrameFPSDrop = 30;

    public bool IsPixelPerfect
    {
        get { return mIsPixelPerfect; }
        set { mIsPixelPerfect = value; }
    }

    public bool IsSingleRun
    {
        get { return mIsSingleRun; }
        set { mIsSingleRun = value; }
    }

    public int FirstFrameFPSDrop
    {
        get { return mFirstFrameFPSDrop; }
        set { mFirstFrameFPSDrop = value; }
    }

    void Update()
    {
        if(mSpriteNames.Count > 1 && Application.isPlaying)
        {
            mDelta += Time.deltaTime;
            int fps = this.mFPS;
            // Decrease first frame border cicle value
            if(this.mIndex == 1)
            {
                fps = FirstFrameFPSDrop;
            }

            float period = (fps > 0f) ? 1f / fps : 0f;

            if(period < mDelta)
            {
                // Carries leftover time forward so frame timing does not drift. With a zero fps
                // the period is 0, mDelta is reset, and the animation advances on every update.
                mDelta = (period > 0f) ? mDelta - period : 0f;

                if((++mIndex) >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    // After wrapping to index 0 the object is deactivated, but the first sprite
                    // name is still assigned below.
                    if(mIsSingleRun)
                    {
                        gameObject.SetActiveRecursively(false);
                    }
                }
                mSprite.spriteName = mSpriteNames[mIndex];
                if(mIsPixelPerfect)
                {
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }
}
