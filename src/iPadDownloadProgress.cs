using UnityEngine;

/// <summary>
/// Each frame while its label is enabled, shows ResourceManager's download progress followed by a
/// percent sign.
/// </summary>
public class iPadDownloadProgress : MonoBehaviour
{
	[SerializeField]
	private UILabel progressLabel;
	
	void Update()
	{
		if (progressLabel.enabled)
		{
			progressLabel.text = ResourceManager.Instance.DownloadProgress.ToString() + "%";
		}
	}
}
