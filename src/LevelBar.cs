/*
 * Scales a bar's x to a fixed width per level, tweening over one second. Changes to Level redraw
 * the bar only after the first transition-complete event has been seen.
 */
using UnityEngine;

public class LevelBar : MonoBehaviour {
	
	[SerializeField]
	private GameObject levelBar;
	
	private int level = 1;
	private bool started = false;
	
	private float[] levelPositions = new float[] {0.01f, 35.0f, 95.0f, 181.0f, 391.0f};
	
	public int Level {
		get { return level; }
		set { level = value;
			if(started) {
				SetBar();
			}
		}
	}
	
	private void Start () {
		BRATEVELEventManager.Instance.AddListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
	}

	private bool TransitionComplete(object o) {
		
		BRATEVELEventManager.Instance.DetachListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
		
		started = true;
		SetBar();
		
		return false;
	}
	
	void SetBar() {
		
		if(levelBar == null)
			return;
		
		Vector3 newScale = levelBar.transform.localScale;
		// Level indexes levelPositions directly, so it must be 0 to 4; the default of 1 gives a
		// width of 35.
		newScale.x = levelPositions[level];
		TweenScale.Begin(levelBar, 1, newScale);
	}
}
