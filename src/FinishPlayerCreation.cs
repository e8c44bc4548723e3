using UnityEngine;

/// <summary>
/// Saves the name and avatar chosen on the creation screen when the back button is pressed, then
/// leaves for the map (tutorial) or the profile scene. The back-button handler is hooked only when
/// TRANSITION_COMPLETE arrives, so presses during the incoming transition are ignored. OnDestroy
/// detaches both the event listener and the handler.
/// </summary>
public class FinishPlayerCreation : MonoBehaviour {
	
	[SerializeField]
	private UILabel playerName;
	
	[SerializeField]
	private SnapPanel avatarPanel;
	private PlayerStats playerStats;
	
	void Awake()
	{
		BRATEVELEventManager.Instance.AddListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
	}

	// Use this for initialization
	void Start () {
		playerStats = PlayerStats.Instance;
	}
	
	void OnDestroy()
	{
        BRATEVELEventManager.Instance.DetachListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
		SceneManager.Instance.BackButtonPressed -= OnClick;
	}
	
	void OnClick()
	{
		if (PlayerStats.Instance.TutorialMode)
		{
			AnalyticsManager.Instance.TutorialEvent(5, "ProfileComplete");
			AnalyticsManager.Instance.TutorialEvent(6, "CompleteTutorial");
		}
		
		string avatarImageString = avatarPanel.MiddleItem.gameObject.GetComponentInChildren<UISprite>().spriteName;
		// Keeps the last two characters of the centred avatar sprite's name; a name ending "07"
		// stores "07". A name shorter than two characters makes Substring throw.
		playerStats.AvatarImageNumber = avatarImageString.Substring(avatarImageString.Length - 2, 2);
		playerStats.AvatarImageIndex = avatarPanel.Offset;
		playerStats.PlayerName = playerName.text;
		playerStats.Save();
 		
		if (PlayerStats.Instance.TutorialMode)
		{
			// Just to be safe, save more.
			PlayerStats.Instance.Save();
			
			// Passing this scene's name makes SceneManager unload the battle and profile-creation
			// atlases after loading the transition scene.
			SceneManager.Instance.TransitionToMap(SceneNameDefines.PROFILE_CREATION_SCENE);
		}
		else
		{
			SceneManager.Instance.TransitionToProfile();
		}
	}
	
	bool TransitionComplete(object obj)
	{
		// Each TRANSITION_COMPLETE adds one more subscription, while OnDestroy removes one.
		SceneManager.Instance.BackButtonPressed += OnClick;
		return false;
	}

}
