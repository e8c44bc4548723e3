using UnityEngine;

/// <summary>
/// Back button that returns the player to the map scene, as apposed to returning to the
/// main menu
/// </summary>
public class GoToMapSceneButton : MonoBehaviour
{
	[SerializeField]
	private string currentSceneName = "EquipmentScene";
	
	private AudioManager audioManager;
	
	private void Awake()
	{
		// The back-button subscription waits for TRANSITION_COMPLETE, so this listener is
		// registered as early as Awake.
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionComplete), BRATEVELEventDefines.TRANSITION_COMPLETE);
	}
	
	#region Unity Functions
	/// <summary>
	/// Initialize the audio manager
	/// </summary>
	private void Start()
	{
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}

	private void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(TransitionComplete), BRATEVELEventDefines.TRANSITION_COMPLETE);
		//remove the back button subscription
		SceneManager.Instance.BackButtonPressed -= OnClick;
	}
	
	#endregion

	/// <summary>
	/// Goes back to the map
	/// </summary>
	private void OnClick()
	{
		audioManager.PlayAudio(AudioManager.GB_BACK_SOUND);
		// currentSceneName is passed as the scene being left, so set it per scene in the
		// inspector.
		SceneManager.Instance.TransitionToMap(currentSceneName);
	}
	
	/// <summary>
	/// Adds a subscription to the back button.  It cannot be added until after the transition
	/// has completed.
	/// </summary>
	private bool TransitionComplete(object obj)
	{
		//allow this button to return the player to the map scene
		SceneManager.Instance.BackButtonPressed += OnClick;
		
		return false;
	}
}
