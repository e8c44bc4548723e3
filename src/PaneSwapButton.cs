/*
 * Tab button for PaneSwapScript. Pressing it requests its pane index, and setting Selected swaps
 * "inactive" and "active" in the names of every sprite under its parent.
 */
using UnityEngine;

public class PaneSwapButton : MonoBehaviour {
	
	[SerializeField]
	private int index = 0;
	
	private PaneSwapScript swapper;
	
	private UISprite[] sprites;
	
	private bool selected = false;
	
	public bool Selected {
		get { return selected; }
		set { selected = value;
			foreach(UISprite sprite in sprites) {
				if(selected) {
					sprite.spriteName = sprite.spriteName.Replace("inactive", "active");
				} else {
					// An inactive name is made active first, so its prefix is not doubled.
					sprite.spriteName = sprite.spriteName.Replace("inactive", "active").Replace("active", "inactive");
				}
			}
		}
	}
	
	private void Awake () {
		
		// The sprites are read from the parent, so the tab's sibling sprites switch along with it.
		sprites = transform.parent.gameObject.GetComponentsInChildren<UISprite>();
	}
	
	public void SetSwapper(PaneSwapScript swap) {
		swapper = swap;
	}
	
	private void OnPress(bool down) {
		if(down) {
			swapper.ActiveIndex = index;
		}
	}
}
