/*
 * Drives the two map zoom buttons. Index 0 is plus and index 1 is minus. Selecting one changes
 * StaticMapView.Zoom by one within minZoom to maxZoom. SetColour tweens each button to its
 * disabled, highlighted or default colour after every change.
 */
using UnityEngine;

public class ZoomMenuHandler : MonoBehaviour {
    [SerializeField]
    private GameObject[] buttons;
    private StaticMapView mapView;
    [SerializeField]
    private Color highlightColourMask = Color.green;
    [SerializeField]
    private Color defaultColourMask = Color.white;
    [SerializeField]
    private Color disabledColourMask = Color.grey;
    [SerializeField]
    private float colourChangeDuration = 0.35f;
    [SerializeField]
    private int minZoom = 14;
    [SerializeField]
    private int maxZoom = 18;


    /// <summary>
    /// -1 means no button is highlighted. Selection resets to it.
    /// </summary>
    private int highlightIndex = -1;
    // Use this for initialization
    void Start() {
        mapView = GameObject.FindGameObjectWithTag(GOTagDefines.ROOT_MAP_SCENE).GetComponentInChildren<StaticMapView>();
        SetColour();
    }

    void OnHighlight(int index) {
        highlightIndex = index;
        SetColour();
    }

    void OnSelect(int index) {
        // At the limit the press is ignored. With maxZoom 18 and Zoom 18, plus does nothing and
        // stays grey.
        if (index == 0 && mapView.Zoom < maxZoom) {
            mapView.Zoom += 1;
        } else if (index == 1 && mapView.Zoom > minZoom) {
            mapView.Zoom -= 1;
        }
        highlightIndex = -1;
        SetColour();
    }

    private void SetColour() {
        Color plusColour = defaultColourMask;
        Color minusColour = defaultColourMask;
        // The disabled colour takes priority over the highlight, so a button at its limit stays
        // grey even while highlighted.
        if (mapView.Zoom >= maxZoom) {
            plusColour = disabledColourMask;
        } else if (highlightIndex == 0) {
            plusColour = highlightColourMask;
        }
        if (mapView.Zoom <= minZoom) {
            minusColour = disabledColourMask;
        } else if (highlightIndex == 1) {
            minusColour = highlightColourMask;
        }
        TweenColor.Begin(buttons[0], colourChangeDuration, plusColour);
        TweenColor.Begin(buttons[1], colourChangeDuration, minusColour);
    }
}
