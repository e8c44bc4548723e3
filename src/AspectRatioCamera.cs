using UnityEngine;

/// <summary>
/// Widens or narrows this camera's field of view for the screen's aspect ratio, so the view keeps
/// the width it was tuned for; FovScaleFactor is 1 at the reference aspect.
/// </summary>
public class AspectRatioCamera : MonoBehaviour {
	
	private static float fovScaleFactor = 1.0f;
	
	//Width over height of the screen the field of view was tuned for
	[SerializeField]
	private float referenceAspect = 1.5f;
	
	public static float FovScaleFactor {
		get { return fovScaleFactor; }
	}
	
	private void Awake() {
		if (Screen.width > 0 && Screen.height > 0 && referenceAspect > 0) {
			fovScaleFactor = referenceAspect / ((float)Screen.width / Screen.height);
		}
		Camera attachedCamera = GetComponent<Camera>();
		if (attachedCamera != null) {
			attachedCamera.fov *= fovScaleFactor;
		}
	}
}
