using UnityEngine;

/// <summary>
/// Start-up scene controller. It either moves straight on to the map or pre-battle scene, or, on
/// super-HD devices, shows the download labels and fetches the super-HD assets first, continuing
/// when they finish. isDownloadingSHD marks a download in flight so that resuming the app restarts
/// it. The object destroys itself when FADE_OUT_GAME_LOADING is raised.
/// </summary>
public class FirehallManager : MonoBehaviour {
	
	
	private bool isDownloadingSHD;
	
	[SerializeField]
	private UILabel downloadingLabel;
	[SerializeField]
	private UILabel loadingLabel;
	[SerializeField]
	private UILabel progressLabel;
	
	// Use this for initialization
	void Start () 
	{
		if (!QualitySettingsManager.Instance.IsSuperHD())
		{
			TransitionToMapOrBattle();
		}
		else
		{
			EnableDownLoadingLabel(true);
			DownloadSHDAssets();
		}
		
		BRATEVELEventManager.Instance.AddListener(FadeOut, BRATEVELEventDefines.FADE_OUT_GAME_LOADING);
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(FadeOut, BRATEVELEventDefines.FADE_OUT_GAME_LOADING);
	}
	
	void OnApplicationPause(bool isPaused)
	{
		// Only on resume (isPaused false) and only while a download is still pending is the whole
		// download requested again.
		if(isDownloadingSHD && !isPaused)
		{
			Debug.Log("redownloading SHD Assets");
			DownloadSHDAssets();
		}
	}
	
	bool FadeOut(object obj)
	{
		Destroy(this.gameObject);
		return false;
	}
	
	// Gaphic Management
	void DownloadSHDAssets()
	{
		isDownloadingSHD = true;
		// TransitionToMapOrBattle is the completion callback; it clears the flag and hides the
		// download labels.
		ResourceManager.Instance.DownloadAllSHDAssets(TransitionToMapOrBattle);
	}
	
	// Scene Management
	void TransitionToMapOrBattle()
	{
		isDownloadingSHD = false;
		EnableDownLoadingLabel(false);
		loadingLabel.enabled = true;
		
		// Tutorial players skip the map and go to pre-battle, with unused assets released first to
		// lower memory before the battle loads.
		if (PlayerStats.Instance.TutorialMode)
		{
			// Force garbage collection and texture unload
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			
			SceneManager.Instance.TransitionToPreBattle();
		}
		else
		{
			// Passing FIRE_HALL_SCENE makes SceneManager load the map directly and raise
			// FADE_OUT_GAME_LOADING, which destroys this object.
			SceneManager.Instance.TransitionToMap(SceneNameDefines.FIRE_HALL_SCENE);
		}
	}
	
	// User Interface Management
	void EnableDownLoadingLabel(bool isEnabled)
	{
		downloadingLabel.enabled = isEnabled;
		progressLabel.enabled = isEnabled;
	}
}
