using UnityEngine;

/// <summary>
/// Zooms the shared static map view out one step per click.
/// </summary>
public class ZoomOutButtonClick : BaseMapButtonClick
{
	void OnClick() {
		MapView.Zoom--;
	}
}
