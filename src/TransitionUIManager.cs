using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the two loading overlays: the logo with its animated dots, and the Ecto1 one. Fading the
/// logo out needs two flags: fadeOutLogoCalled, set by FadeOutLogoLoading, and
/// logoLoadingTimerExpired, set by Update once minLogoLoadingTime has passed after the main
/// sprite's fade-in. Whichever arrives second starts the fade-out. When the main sprite's fade-out
/// ends, TransitionComplete queues TRANSITION_COMPLETE.
/// </summary>
public class TransitionUIManager : MonoBehaviour
{
    [SerializeField]
    private float minLogoLoadingTime = 1.0f;
    private float logoLoadingTime;
	private bool logoLoadingTimerExpired;
	
	private bool fadeOutLogoCalled;
	
    [SerializeField]
    private TransitionSprite[] logoTransitionSprites;
    [SerializeField]
    private UISprite[] loadingDotsLogo;
	
	[SerializeField]
    private int dotAnimFrameDelay = 20;
	[SerializeField]
    private int dotAnimFrameDelayAllDots = 45;
	
	private AudioManager audioManager;
	
	private bool isAnimatingDots;
	
    [SerializeField]
    private TransitionSprite[] ecto1TransitionSprites;
    [SerializeField]
    private UISprite[] loadingDotsEcto1;
	
	/// <summary>
	/// Starts true, so about minLogoLoadingTime after startup the timer already counts as expired.
	/// </summary>
	private bool isFadeInLogoDone = true;

   	private void Start()
   	{
		FadeOutLogoLoadingImmediate();
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		
		foreach(TransitionSprite ecto1TransitionSprite in ecto1TransitionSprites)
		{
			if (ecto1TransitionSprite != null)
			{
				ecto1TransitionSprite.FadeOutImmediate();
			}
		}
	}
	
	private void Update()
	{
		if (isFadeInLogoDone)
		{
			// With minLogoLoadingTime 1.0 at 60 frames per second, the timer expires about 60
			// frames after FadeInDone, then stops the dots and resets.
			logoLoadingTime += Time.deltaTime;
			if (logoLoadingTime >= minLogoLoadingTime)
			{
				isAnimatingDots = false;
				logoLoadingTimerExpired = true;
				logoLoadingTime = 0f;
				isFadeInLogoDone = false;
			}
		}
		else if (logoLoadingTimerExpired && fadeOutLogoCalled)
		{
			FadeOutLogoLoadingPrivate();
		}
	}
	
	public float FadeInLogoLoading()
	{
		float logoFadeTime = 0.0f;

		StartCoroutine(AnimateDots(loadingDotsLogo));
		// Both flags are reset, so a fade-out requested now waits for this fade-in plus the
		// minimum time.
		isFadeInLogoDone = logoLoadingTimerExpired = false;
		
		foreach (TransitionSprite sprite in logoTransitionSprites)
		{
			if(sprite is MainTransitionSprite)
			{
				// Only a main sprite gets FadeInDone as its callback and supplies the returned
				// wait. With none, 0 is returned.
				logoFadeTime = 	((MainTransitionSprite)sprite).FadeIn(FadeInDone).duration;
			}
			else
			{
	        	sprite.FadeIn();
			}
		}
		
		return logoFadeTime;
	}

	public void FadeOutLogoLoading()
	{
		fadeOutLogoCalled = true;
		FadeOutLogoLoadingPrivate();
	}
	
	public void FadeOutLogoLoadingImmediate()
	{
		fadeOutLogoCalled = true;
		FadeOutLogoLoadingImmediatePrivate();
	}
	
	public float FadeInEcto1Loading()
	{
		StartCoroutine(AnimateDots(loadingDotsEcto1));
		
		audioManager.PlayAudio(AudioManager.ECTO_1_INTRO);
		
		foreach (TransitionSprite ecto1TransitionSprite in ecto1TransitionSprites)
		{
	        ecto1TransitionSprite.FadeIn();
		}
		
		// Callers such as LoadPreBattleScene therefore do not wait for the Ecto1 fade.
		return 0.0f;
	}
	
	public void FadeOutEcto1Loading()
	{
		isAnimatingDots = false;
		audioManager.StopAudio(AudioManager.ECTO_1_INTRO);
		foreach (TransitionSprite ecto1TransitionSprite in ecto1TransitionSprites)
		{
	        ecto1TransitionSprite.FadeOut();
		}
	}

	/// <summary>
	/// Lights the dots one by one, dotAnimFrameDelay frames apart (20 by default), holds the full
	/// row dotAnimFrameDelayAllDots frames (45), then clears and repeats. isAnimatingDots is shared
	/// by both dot sets, so clearing it stops any running loop.
	/// </summary>
	private IEnumerator AnimateDots(UISprite[] dots)
	{
		isAnimatingDots = true;
		while (isAnimatingDots)
		{
			DisableDots(dots);
			for (int i = 0; i < dots.Length; i++)
			{
				UISprite sprite = dots[i];
				sprite.gameObject.active = true;
				for (int j = 0; j < dotAnimFrameDelay; j++)
				{
					yield return 0;
				}
				// Checked after each dot's wait, so the loop ends within dotAnimFrameDelay frames
				// of the flag clearing and leaves the lit dots shown.
				if (!isAnimatingDots)
				{
					break;
				}
				if (i == dots.Length - 1)
				{
					for (int j = 0; j < dotAnimFrameDelayAllDots; j++)
					{
						yield return 0;
					}
				}
			}
		}
	}
	
	private void DisableDots(UISprite[] dots)
	{
		foreach (UISprite dot in dots)
		{
			dot.gameObject.active = false;
		}
	}
	
    private void FadeOutLogoLoadingPrivate()
    {
        if (logoLoadingTimerExpired && fadeOutLogoCalled)
        {
			isAnimatingDots = false;
			TweenColor logoFadeTween = null;
            foreach (TransitionSprite sprite in logoTransitionSprites)
			{
	            logoFadeTween = sprite.FadeOut();
				if (sprite is MainTransitionSprite)
				{
					// Only the main sprite's tween reports completion, by message name, to
					// TransitionComplete on this object.
					logoFadeTween.callWhenFinished = "TransitionComplete";
					logoFadeTween.eventReceiver = this.gameObject;
				}
			}
            // Clearing both flags makes later Update frames do nothing until the next fade-in
            // cycle.
            logoLoadingTimerExpired = fadeOutLogoCalled = false;
        }
    }
	
    private void FadeOutLogoLoadingImmediatePrivate()
    {
		isAnimatingDots = false;
        foreach (TransitionSprite sprite in logoTransitionSprites)
		{
            sprite.FadeOutImmediate();
		}
		// The immediate path raises TRANSITION_COMPLETE at once, including the call made from
		// Start.
		TransitionComplete(null);
        logoLoadingTimerExpired = fadeOutLogoCalled = false;
    }
	
	private void FadeInDone()
	{
		isFadeInLogoDone = true;
	}

	private void ActivateChildren(bool isActive)
	{
	    gameObject.SetActiveRecursively(isActive);
	    gameObject.active = true;
	}
	
	private bool InitSceneLoaded(object obj)
	{
		FadeOutLogoLoading();
		return false;
	}
	
	private bool TransitionComplete(object o)
	{
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRANSITION_COMPLETE);
		return false;
	}
}
