using UnityEngine;
using System.Collections;

/// <summary>
/// Controls the tutorial screens and their transitions
/// </summary>
public class TutorialRootBattleScript : RootBattleScript
{
	[SerializeField]
	private float scaleDuration = 0.5f;
	[SerializeField]
	private float fadeDuration = 0.3f;
	[SerializeField]
	private float reOpenDuration = 5f;

	[SerializeField]
	private GameObject firstPopup;
	[SerializeField]
	private GameObject secondPopup;
	[SerializeField]
	private GameObject background;

	private Color backgroundColour;

	private GameObject activePopup;
	private bool done = false;
	private bool closing = false;
	
	//Singleton
	private static TutorialRootBattleScript instance;
	
	public static TutorialRootBattleScript Instance
	{
		get { return instance; }
	}

	#region Unity Functions
	private void Awake()
	{
		instance = this;
		// The editor colour is kept so Open can fade back to it. Until then the background starts
		// invisible, and its collider is off so it does not block input.
		UISprite backgroundSprite = background.GetComponent<UISprite>();
		backgroundColour = backgroundSprite.color;
		backgroundSprite.color = Color.clear;
		background.GetComponent<BoxCollider>().enabled = false;
		
		// Both popups start at zero scale. Close only acts on a popup at full scale.
		firstPopup.transform.localScale = Vector3.zero;
		secondPopup.transform.localScale = Vector3.zero;
	}
	#endregion
	
	protected override void Init()
	{
		base.Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_MANAGER).GetComponent<BRATEVELBehaviour>().Init();
	}
	
	/// <summary>
	/// Disable the GhostManager.
	/// </summary>
	protected override void InitGhostManager()
	{
		
	}
	
	/// <summary>
	/// Start the first tutorial
	/// </summary>
	public void PhaseOne()
	{
		activePopup = firstPopup;
		Open();
	}
	
	/// <summary>
	/// Start the second tutorial
	/// </summary>
	public void PhaseTwo()
	{
		//all timers
		StopAllCoroutines();
		
		activePopup = secondPopup;
		
		//to stop the arrow animation
		firstPopup.GetComponentInChildren<SwapSpriteScript>().Stop();
		TweenScale.Begin(firstPopup, scaleDuration, Vector3.zero);
		
		Open();
	}
	
	/// <summary>
	/// Hide the tutorial
	/// </summary>
	public void Done()
	{
		// Cancels a pending ReOpen. Setting done makes AfterClose destroy the tutorial instead of
		// reopening it.
		StopAllCoroutines();
		done = true;
		
		Close();
	}

	/// <summary>
	/// Reopen the tutorial a while after closing
	/// </summary>
	private IEnumerator ReOpen()
	{
		yield return new WaitForSeconds(reOpenDuration);
		
		Open();
	}
	
	/// <summary>
	/// Open the active popup
	/// </summary>
	private void Open()
	{
		TweenColor.Begin(background, fadeDuration, backgroundColour);
		
		activePopup.transform.localScale = Vector3.zero;
		
		// Close fades every widget to clear, so the colours are reset to white before scaling the
		// popup back up.
		foreach(UIWidget w in activePopup.GetComponentsInChildren<UIWidget>())
		{
			w.color = Color.white;
		}
		UITweener tween = TweenScale.Begin(activePopup, scaleDuration, Vector3.one);
		// The background collider is enabled only in AfterOpen, so taps during the scale-in cannot
		// start Close.
		tween.callWhenFinished = "AfterOpen";
		tween.eventReceiver = gameObject;
		
	}
	
	/// <summary>
	/// After Open.
	/// </summary>
	private void AfterOpen()
	{
		//to start the arrow animation
		activePopup.GetComponentInChildren<SwapSpriteScript>().Begin();
		
		background.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Close the active popup
	/// </summary>
	public void Close()
	{
		// Does nothing while a close is already running, before any popup is active, or while the
		// popup is still scaling.
		if(activePopup && !closing && activePopup.transform.localScale == Vector3.one)
		{
			closing = true;
			//to stop animating the arrow
			activePopup.GetComponentInChildren<SwapSpriteScript>().Stop();
			
			//the timer to reopen
			StopAllCoroutines();
			
			//to stop interaction while closing
			background.GetComponent<BoxCollider>().enabled = false;

			TweenColor.Begin(background, fadeDuration, Color.clear);
			
			// Only the last widget's tween gets the AfterClose callback. The others have their
			// callback cleared so AfterClose runs only once.
			UITweener tween = null;
			
			foreach(UIWidget w in activePopup.GetComponentsInChildren<UIWidget>())
			{
				tween = TweenColor.Begin(w.gameObject, fadeDuration, Color.clear);
				tween.callWhenFinished = string.Empty;
				tween.eventReceiver = null;
				tween.enabled = true;
			}
			tween.callWhenFinished = "AfterClose";
			tween.eventReceiver = gameObject;
		}
	}
	
	/// <summary>
	/// After the close.
	/// </summary>
	private void AfterClose()
	{
		closing = false;
		if(done)
		{
			Destroy(background);
			Destroy(firstPopup);
			Destroy(secondPopup);
		}
		else
		{
			// The tutorial is not finished, so the popup opens again after reOpenDuration seconds.
			StartCoroutine(ReOpen());
		}
	}
}
