using UnityEngine;

/// <summary>
/// Holds the horizontal stretch of the UI for the screen's aspect ratio: 1 at the aspect the UI
/// was laid out for, more on wider screens. Sprites that must fill the width multiply by it.
/// </summary>
public class NoScaleSprite : MonoBehaviour {
	
	public static float globalScale = 1.0f;
	
	//Width over height of the screen the UI was laid out for
	[SerializeField]
	private float referenceAspect = 1.5f;
	
	private void Awake() {
		if (Screen.height > 0 && referenceAspect > 0) {
			globalScale = ((float)Screen.width / Screen.height) / referenceAspect;
		}
	}
}
