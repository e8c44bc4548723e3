// Stand-in for NGUI's UIWidget (own code written from the game's callers, not NGUI's source): the base of the
// drawn UI elements. It holds its colour and depth; there is no art, so nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	[SerializeField] private Color mColor = Color.white;
	[SerializeField] private int mDepth = 0;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	// Sizes the widget to its art in pixels; there is no art, so it changes nothing.
	public virtual void MakePixelPerfect() {
	}
}
