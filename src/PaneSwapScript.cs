/*
 * Switches between scroll panes, one at a time. Setting ActiveIndex notifies the responder,
 * updates the tab states, saves the old pane's scroll position, fades the foreground to white and
 * enables a covering collider. When the fade ends, the old pane is moved above its own height and
 * the new one is placed the same way, then tweened down to its saved position. Done clears the
 * cover and the animating flag, and requests made during the animation are dropped.
 */
using UnityEngine;

public class PaneSwapScript : MonoBehaviour {
	
	[SerializeField]
	private ScrollView[] paneList;
	
	[SerializeField]
	private PaneSwapButton[] buttons;
	
	[SerializeField]
	private UISprite foreground;
	
	[SerializeField]
	private GameObject responder;
	
	[SerializeField]
	private string functionName;
	
	//positions for the individual panes, to remember scrolled-to positions
	private Vector3[] positions;
	
	private ScrollView lastPane;
	
	[SerializeField]
	private Vector3 offscreenPosition = new Vector3(0, 1000, 0);
	
	[SerializeField]
	private Vector3 additionalOffset = new Vector3(0, 200, 0);
	
	[SerializeField]
	private bool rememberScrollPosition = true;
	
	[SerializeField]
	private float swapDuration = 0.5f;
	
	private BoxCollider cover;
	
	private int activeIndex = 0;
	
	public int ActiveIndex {
		get { return activeIndex; }
		set {
			//skip if the button is the active button, or if we're animating
			if(value != activeIndex && !animating) {
				responder.SendMessage(functionName);
				
				// The outgoing tab is deselected before activeIndex changes, because ActiveIndex
				// still returns the old index here.
				buttons[ActiveIndex].Selected = false;				
				
				//save the all-important last pane
				lastPane = paneList[activeIndex];
				
				ScrollView pane = lastPane;
				if(pane) {
					pane.OffScreen = true;
				}
				
				if(rememberScrollPosition) {
					//save the position before we clear the grid
					positions[activeIndex] = lastPane.transform.localPosition;
				}
				
				activeIndex = value;
				
				buttons[ActiveIndex].Selected = true;
				
				animating = true;
				TweenColor tween = TweenColor.Begin(foreground.gameObject, 0.5f, Color.white);
				tween.eventReceiver = gameObject;
				tween.callWhenFinished = "MoveOffscreen";
				// The enabled cover collider catches input while the swap plays.
				cover.enabled = true;
			}
		}
	}
	
	private bool animating = false;
	
	private void Start () {
		
		cover = GetComponent<BoxCollider>();
		positions = new Vector3[paneList.Length];
		
		for(int i = 0; i < paneList.Length; ++i) {
			
			buttons[i].SetSwapper(this);
			
			ScrollView pane = paneList[i];
			
			// Only the pane at the starting index 0 begins on screen; the rest are deselected and
			// moved to offscreenPosition.
			if(i != ActiveIndex) {
				buttons[i].Selected = false;
				pane.OffScreen = true;
				paneList[i].transform.localPosition = offscreenPosition;
			} else {
				buttons[i].Selected = true;
				pane.OffScreen = false;
			}
			
			positions[i] = Vector3.zero;
		}
	}
	
	private void MoveOffscreen() {
		
		#region save pane stuff
		ScrollView pane = lastPane;
		pane.OffScreen = true;
		
		Vector3 offscreen = Vector3.zero;
		// The pane is parked above by its total height plus additionalOffset, so a height of 800
		// with the default offset gives y 1000.
		offscreen.y = pane.GetTotalHeight();
		offscreen += additionalOffset;
		lastPane.gameObject.transform.localPosition = offscreen;
		lastPane = null;
		#endregion
		
		foreground.color = Color.clear;
		
		AnimateOnscreen();
	}
	
	private void AnimateOnscreen() {
		
		Vector3 offscreen = Vector3.zero;
		offscreen.y = paneList[ActiveIndex].GetTotalHeight();
		offscreen += additionalOffset;
		paneList[ActiveIndex].transform.localPosition = offscreen;
		
		ScrollView tempPane = paneList[ActiveIndex];
		Vector3 pos = positions[ActiveIndex];
		TweenPosition temp = TweenPosition.Begin(tempPane.gameObject, swapDuration, pos);
			temp.steeperCurves = false;
			temp.method = UITweener.Method.EaseOut;
			temp.eventReceiver = gameObject;
			temp.callWhenFinished = "Done";
	}
	
	private void Done() {
		
		ScrollView pane = paneList[activeIndex];
		if(pane) {
			pane.OffScreen = false;
		}
		
		animating = false;
		cover.enabled = false;
	}
}
