using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that runs every scene change as a coroutine. The Transition* methods set nextScene,
/// swap NGUI atlases through NGUIAtlasReplacementManager and start a loader. Most menu changes fade
/// in the logo, load TRANSITION_SCENE and unload the atlas of the scene being left, while
/// TransitionToNextScene loads nextScene asynchronously and fades the logo out. Escape presses are
/// relayed as BackButtonPressed. Instance is set in Awake and the audio and transition UI are found
/// by tag in Start, so callers must come after both.
/// </summary>
public class SceneManager : MonoBehaviour
{
	private static SceneManager s_Instance = null;
	

	// Business Logic
	private TransitionUIManager transitionUIManager;
	private AudioManager menusAudioManager;
	/// <summary>
	/// Written by the Transition* call and read later by the loading coroutine; a second transition
	/// started before the load finishes overwrites it.
	/// </summary>
	private string nextScene = string.Empty;
	
   	public static SceneManager Instance
    {
      get {
        if (s_Instance == null)
        {
          // It only logs, then returns null, so a caller before Awake still gets null.
          Debug.LogError("You are trying to access the scene manager before it is set up.");
        }
        return s_Instance;
      }
    }

	public event HardButtonPressedEventHandler BackButtonPressed;
	
	[SerializeField]
	private int framesToWaitWhenLoadingBattle = 3;
	[SerializeField]
	private int timeToWaitWhenLoadingBattle = 1;


	void Awake() 
	{
		s_Instance = this;
	}
	
	
	void Start()
	{
		menusAudioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		transitionUIManager = GameObject.FindGameObjectWithTag(GOTagDefines.TRANSITION_UI).GetComponent<TransitionUIManager>();
	}
	
	void Update()
	{
		// In Unity, Escape is also the Android back key. The event is raised only when it has
		// subscribers.
		if (Input.GetKeyDown(KeyCode.Escape) && this != null && BackButtonPressed != null)
		{
			BackButtonPressed();
		}
	}
	
	public void TransitionToNextScene()
	{
		StartCoroutine(LoadNextScene());
	}
	
	public void TransitionToPreBattle()
	{
		StartCoroutine(LoadPreBattleScene());
	}
	
	
	public void TransitionToBattle()
	{
		StartCoroutine(LoadBattleScene());
	}
	
	public void TransitionToFirehall()
	{
		StartCoroutine(LoadFirehallScene());
	}
	
	public void TransitionToPostBattle()
	{
		// In tutorial mode the post-battle scene is skipped and the player goes on to profile
		// creation, with no atlas swap.
		if (!PlayerStats.Instance.TutorialMode)
		{
			// The battle atlas is unloaded before the collection pass and the post-battle atlas
			// loaded after it, so both atlases are never held together.
			NGUIAtlasReplacementManager.Call("UnloadBattleAtlas");
			// Force garbage collection and texture unload
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			NGUIAtlasReplacementManager.Call("LoadPostBattle");
			
			PictureStorage.Instance.SaveAllPicturesToLibrary();
			
			nextScene = SceneNameDefines.POST_BATTLE_SCENE;
		}
		else
		{
			nextScene = SceneNameDefines.PROFILE_CREATION_SCENE;
		}
		
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToProfileCreation()
	{
		NGUIAtlasReplacementManager.Call("LoadProfileCreate");
		nextScene = SceneNameDefines.PROFILE_CREATION_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToMap(string sceneToUnload)
	{
		NGUIAtlasReplacementManager.Call("LoadMapAtlas");
		nextScene = SceneNameDefines.MAP_SCENE;
		
		// Leaving the fire hall loads the map directly without the transition scene. Every other
		// caller goes through it and has its atlas unloaded by name.
		if (sceneToUnload == SceneNameDefines.FIRE_HALL_SCENE)
		{
			StartCoroutine(LoadMapSceneFromFirehall());
		}
		else
		{
			StartCoroutine(LoadTransitionScene(sceneToUnload));
		}
		
	}
	
	public void TransitionToEquipment()
	{
		nextScene = SceneNameDefines.EQUIPMENT_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToMissions()
	{
		nextScene = SceneNameDefines.MISSION_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToProfile()
	{
		NGUIAtlasReplacementManager.Call("LoadLocker");
		nextScene = SceneNameDefines.PROFILE_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToSettings()
	{
		NGUIAtlasReplacementManager.Call("LoadFirehallAtlas");
		nextScene = SceneNameDefines.SETTINGS_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	public void TransitionToGallery()
	{
		NGUIAtlasReplacementManager.Call("LoadGallery");
		nextScene = SceneNameDefines.GALLERY_SCENE;
		StartCoroutine(LoadTransitionScene());
	}
	
	IEnumerator LoadMapSceneFromFirehall()
	{
		yield return LoadSceneAsync(nextScene);
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.FADE_OUT_GAME_LOADING);
		// nextScene is read again after the load, so a transition started meanwhile decides
		// whether the menu music plays.
		if (nextScene == SceneNameDefines.MAP_SCENE)
		{
			menusAudioManager.PlayAudio(AudioManager.GB_MENU_SOUND, false);
		}
	}
		
	IEnumerator LoadNextScene()
	{
		// Yielding the AsyncOperation resumes this coroutine once the level has finished loading.
		yield return LoadSceneAsync(nextScene);
		transitionUIManager.FadeOutLogoLoading();
		if (nextScene == SceneNameDefines.MAP_SCENE)
		{
			menusAudioManager.PlayAudio(AudioManager.GB_MENU_SOUND, false);
		}
	}
	
	IEnumerator LoadFirehallScene()
	{
		NGUIAtlasReplacementManager.Call("LoadFirehallAtlas");
		yield return null;
		Application.LoadLevel(SceneNameDefines.FIRE_HALL_SCENE);
	}
	
	/// <summary>
	/// Waits the logo fade-in time returned by FadeInLogoLoading, loads TRANSITION_SCENE
	/// synchronously, then unloads the atlas named by sceneToUnload.
	/// </summary>
	IEnumerator LoadTransitionScene(string sceneToUnload = "")
	{			
		yield return new WaitForSeconds(transitionUIManager.FadeInLogoLoading());
		Application.LoadLevel(SceneNameDefines.TRANSITION_SCENE);
		
		UnloadCurrentSceneAtlas(sceneToUnload);
		
		yield return 0;
	}
	
	private IEnumerator LoadPostBattleScene()
	{
		NGUIAtlasReplacementManager.Call("UnloadBattleAtlas");
		NGUIAtlasReplacementManager.Call("LoadPostBattle");
		yield return LoadSceneAsync(SceneNameDefines.POST_BATTLE_SCENE);
	}
	
	IEnumerator LoadPreBattleScene()
	{
		if (!PlayerStats.Instance.TutorialMode)
		{
			// FadeInEcto1Loading returns 0, so this waits about one frame; the tutorial path
			// instead loads BEST_EXPERIENCE_SCENE asynchronously first.
			yield return new WaitForSeconds(transitionUIManager.FadeInEcto1Loading());
		}
		else
		{
			AsyncOperation sceneLoadOperation = Application.LoadLevelAsync(SceneNameDefines.BEST_EXPERIENCE_SCENE);
			yield return sceneLoadOperation;
		}
		// Both paths end by loading the pre-battle loading scene synchronously.
		Application.LoadLevel(SceneNameDefines.PRE_BATTLE_LOADING_SCENE);
	}
	
	/// <summary>
	/// Swaps the map atlas for the battle atlas with a collection pass between them. It loads the
	/// battle or tutorial battle scene, stops the menu music, then waits
	/// framesToWaitWhenLoadingBattle frames plus timeToWaitWhenLoadingBattle seconds (3 and 1 by
	/// default) before ending the loading screen.
	/// </summary>
	IEnumerator LoadBattleScene()
	{
		NGUIAtlasReplacementManager.Call("UnloadMapAtlas");
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		NGUIAtlasReplacementManager.Call("LoadBattleAtlas");
		
		if (!PlayerStats.Instance.TutorialMode)
		{
			yield return LoadSceneAsync(SceneNameDefines.BATTLE_SCENE);
		}
		else
		{
			yield return LoadSceneAsync(SceneNameDefines.BATTLE_SCENE_TUTORIAL);
		}
		menusAudioManager.StopAudio(AudioManager.GB_MENU_SOUND);
		
		for (int i = 0; i < framesToWaitWhenLoadingBattle; i++)
		{
			yield return 0;
		}
		
		yield return new WaitForSeconds(timeToWaitWhenLoadingBattle);
		
		// The tutorial loading screen is ended through FADE_OUT_GAME_LOADING, the event
		// FirehallManager listens for.
		if (!PlayerStats.Instance.TutorialMode)
		{
			transitionUIManager.FadeOutEcto1Loading();
		}
		else
		{
			BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.FADE_OUT_GAME_LOADING);
		}
	}
	
	IEnumerator LoadEquipmentsScene()
	{
		yield return LoadSceneAsync(SceneNameDefines.EQUIPMENT_SCENE);
		transitionUIManager.FadeOutLogoLoading();
	}
	
	IEnumerator LoadMissionScene()
	{
		yield return LoadSceneAsync(SceneNameDefines.MISSION_SCENE);
		transitionUIManager.FadeOutLogoLoading();
	}
	
	/// <summary>
	/// Maps the scene being left to its atlas unload calls. Settings shares the fire hall atlas
	/// loaded in TransitionToSettings, and leaving profile creation also drops the battle atlas.
	/// Unlisted names unload nothing.
	/// </summary>
	void UnloadCurrentSceneAtlas(string sceneName)
	{
		if (sceneName == SceneNameDefines.FIRE_HALL_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadFirehallAtlas");
		}
		else if (sceneName == SceneNameDefines.PROFILE_CREATION_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadBattleAtlas");
			NGUIAtlasReplacementManager.Call("UnloadProfileCreate");
		}
		else if (sceneName == SceneNameDefines.PROFILE_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadLocker");
		}
		else if (sceneName == SceneNameDefines.POST_BATTLE_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadPostBattle");
		}
		else if (sceneName == SceneNameDefines.GALLERY_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadGallery");
		}
		else if(sceneName == SceneNameDefines.BATTLE_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadBattleAtlas");
		}
		else if(sceneName == SceneNameDefines.SETTINGS_SCENE)
		{
			NGUIAtlasReplacementManager.Call("UnloadFirehallAtlas");
		}
	}
	
	AsyncOperation LoadSceneAsync(string sceneName)
	{
		// Each async load is reported as a screen visit before it starts.
		AnalyticsManager.Instance.ScreenVisitEvent(sceneName);
		return Application.LoadLevelAsync(sceneName);
	}
}
