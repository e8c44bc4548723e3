using UnityEngine;

/// <summary>
/// Fetches the Super-HD art before the first scene that needs it. This build carries all its art,
/// so there is nothing to fetch: a download completes at once.
/// </summary>
public class ResourceManager : MonoBehaviour {
	
	private static ResourceManager instance;
	
	//Percent of the Super-HD assets in place
	private int downloadProgress = 0;
	
	public static ResourceManager Instance {
		get { return instance; }
	}
	
	public int DownloadProgress {
		get { return downloadProgress; }
	}
	
	private void Awake() {
		instance = this;
	}
	
	public void DownloadAllSHDAssets(IPad3AssetsReadyDelegate onReady) {
		downloadProgress = 100;
		if (onReady != null) {
			onReady();
		}
	}
}
