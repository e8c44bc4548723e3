using UnityEngine;

/// <summary>
/// On the lowest-end devices, the camera renders into the low-resolution texture and the mesh's
/// material shows that same texture, keeping the two paired.
/// </summary>
public class RenderTextureQuality : MonoBehaviour 
{
	[SerializeField]
	private RenderTexture lowRezTexture;
	[SerializeField]
	private Camera renderCamera;
	[SerializeField]
	private Renderer meshRenderer;
	
	// Use this for initialization
	void Start () 
	{
		if (QualitySettingsManager.Instance.IsLowestEnd())
		{
			renderCamera.targetTexture = lowRezTexture;
			meshRenderer.material.mainTexture = lowRezTexture;
		}
	}
}
