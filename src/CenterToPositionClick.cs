/*
 * Recentres the static map view on the user when clicked.
 */
using UnityEngine;

public class CenterToPositionClick : BaseMapButtonClick
{
	void OnClick() {
		MapView.CenterToUser();
	}
}
