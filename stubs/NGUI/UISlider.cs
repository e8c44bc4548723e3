// Stand-in for NGUI's UISlider (own code written from the game's callers, not NGUI's source): a bar whose filled
// part is sliderValue (0..1) of fullSize.
using UnityEngine;

public class UISlider : MonoBehaviour {
	[SerializeField] private Vector2 mFullSize = new Vector2(0f, 0f);
	[SerializeField] private float mValue = 1f;

	// The size of the bar when full.
	public Vector2 fullSize {
		get { return mFullSize; }
		set { mFullSize = value; }
	}

	// The filled part, kept within 0..1.
	public float sliderValue {
		get { return mValue; }
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}
