using UnityEngine;

public class ZoomInButtonClick : BaseMapButtonClick
{
	
	/// <summary>
	/// An empty Start here hides the base Start, so the map view is never looked up for this
	/// button.
	/// </summary>
	void Start() {

	}


	void OnClick() {
		MapView.Zoom++;
	}

	/// <summary>
	/// A zero-sized rect, so the debug button is never clickable.
	/// </summary>
	Rect debugRect = new Rect (0, 0, 0, 0);
		void OnGUI ()
		{
				if (GUI.Button (debugRect, "Load Ghost")) {
						SceneManager.Instance.TransitionToPreBattle ();
				}
		}
}
