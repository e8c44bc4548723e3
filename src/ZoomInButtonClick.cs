/*
 * Zooms the map in one step per click. OnGUI also draws a button that goes to pre-battle.
 */
using UnityEngine;

public class ZoomInButtonClick : BaseMapButtonClick
{

	void OnClick() {
		MapView.Zoom++;
	}

	Rect debugRect = new Rect (0, 0, 0, 0);
		void OnGUI ()
		{
				if (GUI.Button (debugRect, "Load Ghost")) {
						SceneManager.Instance.TransitionToPreBattle ();
				}
		}
}
