// Stand-in for NGUI's UISprite (own code written from the game's callers, not NGUI's source): a widget showing one
// sprite of an atlas, named by spriteName (the art itself is a blank placeholder).
using UnityEngine;

public class UISprite : UIWidget {
	[SerializeField] private string mSpriteName = "";

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}
