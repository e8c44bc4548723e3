using UnityEngine;

public class GhostBattleIndicator : BRATEVELBehaviour
{	
	#region Member Variables
	private GameObject ghostGo;
	private Transform myTransform;
	
	[SerializeField]
	private UISprite arrowIndicator;
	private Transform arrowIndicatorTransform;
	
	[SerializeField]
	private GameObject ghostSprite;
	[SerializeField]
	private GameObject ghostSpriteParent;
	private Color transparent = new Color(1, 1, 1, 0);
	[SerializeField]
	private float arrowFadeDuration = 0.3f;
	
	private GameObject mainCamera;
	
	private float minGhostSpriteScale = 0.2f;
	private float maxGhostSpriteScale = 1f;
	
	[SerializeField]
	private float screenTopBound;
	[SerializeField]
	private float screenBottomBound;
	[SerializeField]
	private float screenLeftBound;
	[SerializeField]
	private float screenRightBound;
	
	private bool disableSideIndicator = false;
	
	private bool isIndicatorEnabled = true;
	
	#endregion
	
	#region Unity Functions
		
	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init ()
	{
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.TUTORIAL_INTRO_PHASE_ENDED);
		
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(InitialMotionStarted), BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(InitialMotionEnded), BRATEVELEventDefines.GHOST_INIT_MOTION_ENDED);
				
		ghostGo = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		mainCamera = Camera.main.gameObject;
		myTransform = transform;
		// The arrow's parent is the transform that gets positioned and rotated.
		arrowIndicatorTransform = arrowIndicator.gameObject.transform.parent;

		// Update stays off until one of the intro-phase-ended events enables it.
		enabled = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if(!IsGhostOnScreen())
		{
			EnableIndicator(true);
		}
		else
		{
			EnableIndicator(false);
		}
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(IntroPhaseEnded), BRATEVELEventDefines.TUTORIAL_INTRO_PHASE_ENDED);	
	
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(InitialMotionStarted), BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(InitialMotionEnded), BRATEVELEventDefines.GHOST_INIT_MOTION_ENDED);
	}
	#endregion
	
	/// <summary>
	/// Determines whether this instance is ghost on screen.
	/// </summary>
	public bool IsGhostOnScreen()
	{
		if(!ghostGo)
		{
			return false;
		}
		// convert the ghost position from world to screen point
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(ghostGo.transform.position);
		Vector3 rotationVector = transform.localRotation.eulerAngles;
		Vector3 indicatorPosition = arrowIndicatorTransform.localPosition;

		//calibrate (0,0) to the center of screen
		indicatorPosition.x = screenPoint.x - Screen.width/2;
		indicatorPosition.y = screenPoint.y - Screen.height/2;
		// Behind the camera the projection is mirrored through the centre: turned back and pushed past
		// the screen's edge, it pins the indicator to the side of the ghost.
		if(screenPoint.z < 0)
		{
			indicatorPosition.x *= -Screen.width;
			indicatorPosition.y *= -Screen.width;
		}

		//check if ghost is on screen from the center of screen point; behind the camera it is not
		if(screenPoint.z < 0 || Mathf.Abs(indicatorPosition.x) >= Screen.width/2 || Mathf.Abs(indicatorPosition.y) >= Screen.height/2 )
		{
			// Clamping to the inspector bounds pins the indicator to a screen edge.
			indicatorPosition.y = Mathf.Clamp(indicatorPosition.y, screenBottomBound, screenTopBound);
			indicatorPosition.x = Mathf.Clamp(indicatorPosition.x, screenLeftBound, screenRightBound);
			
			// The edges are checked in the order top, right, left, bottom, and the first match
			// sets the arrow's rotation: 0 for top, -90 for right, 90 for left, 180 for bottom.
			if(indicatorPosition.y == screenTopBound)
			{
				rotationVector.z = 0;
			}
			else if(indicatorPosition.x == screenRightBound && rotationVector.z != -90)
			{
				// During the ghost's initial motion, a side position is moved to the top edge
				// instead.
				if(!disableSideIndicator)
				{
					rotationVector.z = -90;
				}
				else
				{
					indicatorPosition.y = screenTopBound;
					rotationVector.z = 0;
				}
			}
			else if(indicatorPosition.x == screenLeftBound && rotationVector.z != 90)
			{
				if(!disableSideIndicator)
				{
					rotationVector.z = 90;
				}
				else
				{
					indicatorPosition.y = screenTopBound;
					rotationVector.z = 0;
				}
			}
			else if(indicatorPosition.y == screenBottomBound && rotationVector.z != 180)
			{
				rotationVector.z = 180;
			}
			
			// with this we get the indicator moving inside the game screen while
			// the story is still playing
			myTransform.localPosition = indicatorPosition;
			arrowIndicatorTransform.localRotation = Quaternion.Euler(rotationVector);
			
			ScaleGhostSprite();
			// Returns false for an off-screen ghost, after moving and rotating the indicator as a
			// side effect.
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Scales the ghost sprite smaller as the ghost gets further away from you
	/// </summary>
	private void ScaleGhostSprite()
	{
		Vector3 mainCameraForward = mainCamera.transform.forward;
		Vector3 ghostPosition = ghostGo.transform.position;
		// The ghost position is normalised as a direction from the world origin.
		float dot = Vector3.Dot(mainCameraForward, ghostPosition.normalized);
		float angle = Mathf.Acos(dot) * Mathf.Rad2Deg;
		
		Vector3 scale = Vector3.one;
		scale.x = scale.y = Mathf.Clamp(minGhostSpriteScale, 1f - angle/180.0f, maxGhostSpriteScale);
		
		ghostSpriteParent.transform.localScale = scale;
	}
	
#region State Functions
	/// <summary>
	/// Changes the alpha of the indicator and the ghost sprite inside
	/// It will show both from invisible to visible and vice versa
	/// </summary>
	/// <param name="isEnabled">
	/// Determines if the indicator will be shown or not
	/// </param>
	private void EnableIndicator(bool isEnabled)
	{
		// Tweens start only when the state changes, so they are not restarted every frame.
		if(isIndicatorEnabled != isEnabled)
		{
			isIndicatorEnabled = isEnabled;
			TweenColor.Begin(arrowIndicator.gameObject, arrowFadeDuration, isEnabled ? Color.white : transparent);
			TweenColor.Begin(ghostSprite, arrowFadeDuration, isEnabled ? Color.white : transparent);
		}
	}

	/// <summary>
	/// Phase of the game where the ghost appears in the phone and shows up on the phone's screen
	/// </summary>	
	private bool IntroPhaseEnded(object obj)
	{
		enabled = true;
		// isIndicatorEnabled starts true, so this fades the arrow and ghost sprite out before
		// Update takes over.
		EnableIndicator(false);
		
		return false;
	}
	#endregion
	
	/// <summary>
	/// Initials motion started.
	/// </summary>
	/// <returns>
	/// The motion started.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool InitialMotionStarted(object obj)
	{
		disableSideIndicator = true;
		
		return false;
	}
	
	/// <summary>
	/// Initials the motion ended. Enable side indicators again
	/// </summary>
	/// <returns>
	/// The motion ended.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool InitialMotionEnded(object obj)
	{
		disableSideIndicator = false;
		
		return false;
	}
}
