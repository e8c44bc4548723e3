/*
 * Venue popup that opens and closes by scaling and sits beside a chosen map marker. SetMarker
 * fills the labels from the marker, picks the arrow direction and box offset from where the marker
 * lies relative to the map center, then grows. Update shrinks the popup once timeBeforeClose has
 * passed, unless stayOpen is set, and springs the scale toward desiredScale. Setting CancelMode
 * switches the right button between en-route and cancel and clears stayOpen, which starts the
 * close timer.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour {
	[SerializeField] string difficultyBaseText = "Level: ";
	[SerializeField] UILabel venueLabel, ghostDifficultyLabel, ghostNameLabel;
	[SerializeField] GameObject rightButton;
	[SerializeField] GameObject mapPlane;
	
	[SerializeField] GameObject arrow, box;
	[SerializeField] float sideArrowThreshold = 225; //distance away from center in x before it shows the side arrow.
	[SerializeField] float aboveMarkerOffset = 100; //The offset from the marker when it is above
	[SerializeField] float belowMarkerOffset = 60; //The offset from the marker when it is below
	[SerializeField] float besideMarkerOffset = 15; //The offset from the marker when it is beside
	[SerializeField] float verticalBoxOffset = 100;
	[SerializeField] float horizontalBoxOffset = 245;
	[SerializeField] float nearBottomOffset = 60; //The offset from the marker when it is near the bottom and sideways
	[SerializeField] float sideArrowVerticalOffset = 30;
	[SerializeField] float yOffsetWhenBeside = 70f;
	
	GameObject mapMarker;
	FoursquareVenue venue;
	
	private Vector3 originalScale;
	private Vector3 desiredScale;
	[SerializeField] float animationStrength = 10f;
	[SerializeField] float snapThreshold = 0.01f;
	
	float timeSinceOpen;
	[SerializeField] float timeBeforeClose = 5f;
	
	/// <summary>
	/// Tracks the target state, not the visible scale; Shrink and Grow act only when this changes.
	/// </summary>
	bool open = true;
	
    bool cancelMode = false;
    
    /// <summary>
    /// Starts true, so the popup never closes by itself until CancelMode is first set.
    /// </summary>
    public bool stayOpen = true;
    
    public bool CancelMode {
        get {
            return cancelMode;
        }
        
        set {
            cancelMode = value;
            
            CallOnClick onClick = rightButton.GetComponent<CallOnClick>();
            UISprite sprite = rightButton.GetComponentInChildren<UISprite>();
            
            if(sprite != null && onClick != null) {
                if(cancelMode) {
                    sprite.spriteName = "gb_hq_cancelenroute";
                    // These function names match MarkerManager's CancelButtonPressed and
                    // LocationButtonClicked handlers.
                    onClick.functionName = "CancelButtonPressed";
                } else {
                    sprite.spriteName = "gb_hq_enroutebutton";
                    onClick.functionName = "LocationButtonClicked";
                }
            }
            
            // Any set, including SetMarker's reset to false, turns on auto-close and restarts the
            // timer.
            stayOpen = false;
            timeSinceOpen = 0;
        }
    }
	
	void Awake()
	{
		originalScale = transform.localScale;
        // originalScale is captured before Start's instant shrink so that Grow has a size to
        // return to.
        cancelMode = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		Shrink (true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeSinceOpen += Time.deltaTime;
		// The popup closes only when it is open, stayOpen is false and it has been open longer
		// than timeBeforeClose seconds.
		if (timeSinceOpen > timeBeforeClose && open && !stayOpen) {
			Shrink ();
		}
		
		Vector3 currentScale = transform.localScale;
		
		// Only x is compared because Shrink and Grow always change x and y together; the snap ends
		// the spring once it is within snapThreshold.
		if (currentScale.x != desiredScale.x) {
			transform.localScale = NGUIMath.SpringLerp(currentScale, desiredScale, animationStrength, Time.deltaTime);

			if (Mathf.Abs(transform.localScale.x - desiredScale.x) < snapThreshold) {
				transform.localScale = desiredScale;
			}
		}
	}
	
	void Shrink (bool instant = false)
	{
		if (open) {
			Vector3 newScale = transform.localScale;
			// Only x and y are zeroed; z keeps its current value.
			newScale.x = newScale.y = 0;
			desiredScale = newScale;
			
			if (instant) {
				// instant snaps only when closing; Grow ignores its flag and always springs open.
				transform.localScale = newScale;
			}
			
			open = false;
		}
	}
	
	void Grow (bool instant = false)
	{
		if (!open) {
			desiredScale = originalScale;
			timeSinceOpen = 0;
			open = true;
		}
	}
	
	public void Close (bool instant = false)
	{
		Shrink (instant);
	}
	
	public void Open (bool instant = false)
	{
		Grow (instant);
	}
	
	public void SetMarker (GameObject marker)
	{
		// Shrinking instantly first makes the popup reappear from zero at the new spot instead of
		// sliding there while visible.
		Shrink (true);
        
        CancelMode = false;
		
		mapMarker = marker;
		MapMarkerButtonClick mapMarkerButtonClick = mapMarker.GetComponent<MapMarkerButtonClick>();
		venue = mapMarkerButtonClick.Venue;
		venueLabel.text = venue.Name;

		ghostDifficultyLabel.text = difficultyBaseText + GhostManager.Instance.GetLevelNameForNumber(mapMarkerButtonClick.Difficulty);
		ghostDifficultyLabel.color = GhostManager.Instance.GetLevelColourForNumber(mapMarkerButtonClick.Difficulty);
		
		//The ghost name shows as known or unknown
		if(GhostWaveManager.Instance.CurrentWave.GhostLevelTupleList[mapMarkerButtonClick.IndexInWave].IsCaptured)
		{
			// A captured ghost is shown by name, otherwise as "???"; IndexInWave must be a valid
			// index into the wave's tuple list.
			ghostNameLabel.text = "Ghost: " + GhostManager.Instance.GetDisplayNameForGhost(mapMarkerButtonClick.GhostName);
		}
		else
		{
			ghostNameLabel.text = "Ghost: ???";
		}
		
		//Caculate all the offsets
		Vector3		markerPosition = mapMarker.transform.localPosition;
		// The map center is the negated map plane offset, expressed in the popup's local space.
		Vector3		mapCenterPosition = transform.localPosition;
		mapCenterPosition.x			= -mapPlane.transform.localPosition.x;
		mapCenterPosition.y			= -mapPlane.transform.localPosition.y;
			
		Quaternion	arrowRotation 	= arrow.transform.localRotation;
		Vector3		boxPosition 	= box.transform.localPosition;
		Vector3		popupPosition	= markerPosition;
		
		popupPosition.z = transform.localPosition.z;
		
		// The horizontal offset chooses between the side layout and the above/below layout. With
		// the threshold at 225, a marker 300 right of center gets the arrow rotated 90, the box
		// moved 245 left, and the popup 15 left of the marker and 70 higher.
		float	distanceToCenter	= markerPosition.x - mapCenterPosition.x;
		
		if (Mathf.Abs(distanceToCenter) > sideArrowThreshold) {
			popupPosition.y	+= yOffsetWhenBeside;
			if (distanceToCenter > 0) {
				arrowRotation.eulerAngles = new Vector3(0, 0, 90);
				boxPosition.x = -horizontalBoxOffset;
				popupPosition.x -= besideMarkerOffset;
			} else {
				arrowRotation.eulerAngles = new Vector3(0, 0, 270);
				boxPosition.x = horizontalBoxOffset;
				popupPosition.x += besideMarkerOffset;
			}
			
			// In the side layout, a marker above center puts the box below the arrow; otherwise
			// the box goes above and the popup rises by nearBottomOffset more.
			if (markerPosition.y > mapCenterPosition.y) {
				boxPosition.y = -sideArrowVerticalOffset;
			} else {
				boxPosition.y = sideArrowVerticalOffset;
				popupPosition.y += nearBottomOffset;
			}
		} else {
			// The box shifts horizontally by center minus marker, which keeps it at the map
			// center's x.
			boxPosition.x = mapCenterPosition.x - markerPosition.x;
			if (markerPosition.y > mapCenterPosition.y) {
				arrowRotation.eulerAngles = new Vector3(0, 0, 180);
				popupPosition.y -= belowMarkerOffset;
				boxPosition.y = -verticalBoxOffset;
			} else {
				// popupPosition.y started at the marker's y, so a marker above center puts the
				// popup 60 below it and one below center puts it 100 above it.
				popupPosition.y = markerPosition.y + aboveMarkerOffset;
				arrowRotation.eulerAngles = Vector3.zero;
				boxPosition.y = verticalBoxOffset;
			}
		} 
		
		arrow.transform.localRotation = arrowRotation;
		box.transform.localPosition = boxPosition;
		transform.localPosition = popupPosition;
		Grow();
	}
}
