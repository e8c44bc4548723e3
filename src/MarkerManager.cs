/*
 * Places ghost markers on nearby venues and turns a marker tap into the setup for a battle. Start
 * makes one marker for each ghost in the current wave. Refresh stores a location and gets venues
 * either from the MapDataManager cache or from a Foursquare request. VenuesDelegate then picks up
 * to maxVenuesByDistanceCount venues that do not overlap, and RefreshMarkers binds those venues
 * and the wave's ghost entries to the markers by index before it tells the map view the markers
 * are ready. Taps arrive through the MAP_MARKER_DOWN event, and the option buttons switch en-route
 * mode or start the battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System;

public class MarkerManager : MonoBehaviour
{
	
	private FoursquareManager foursquareManager;
	/// <summary>
	/// Venues chosen by the latest VenuesDelegate call; RefreshMarkers gives a new venue to any
	/// marker whose venue is not in this list.
	/// </summary>
	ArrayList displayedVenues = new ArrayList();
	/// <summary>
	/// Marker objects; the marker at position i is matched with entry i of the current wave's
	/// GhostLevelTupleList.
	/// </summary>
	ArrayList activeMarkers = new ArrayList();
	[SerializeField]
	UILabel locationLabel, distanceLabel;
	[SerializeField]
	private PopupScript popUp;
	[SerializeField]
	int maxVenuesByDistanceCount = 7;
	[SerializeField]
	GameObject mapMarkerParent;
	string locationName = string.Empty;
	[SerializeField]
	Transform ghostLocationParent;
	[SerializeField]
	GameObject ghostLocationPrefab;
	[SerializeField]
	StaticMapView mapView;
	[SerializeField]
	NewsScroller newsScroller;
	[SerializeField]
	float markerSpereation = 70.0f;
	[SerializeField]
	int visibleScanRadius = 402;
	
	bool animating = false;
	Vector3 endPoint, startPoint, direction;
	GameObject currentMapMarker;
	bool atDestination;
	GeoLocation currentGeo;
	bool hasFightNowClicked;
	BattleResultData battleResultData;
	AudioManager audioManager;
	
	public bool newMarkers = false;
	
	// Use this for initialization
	void Start ()
	{
		audioManager = GameObject.FindGameObjectWithTag (GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		BRATEVELEventManager.Instance.AddListener (MapMarkerPressed, BRATEVELEventDefines.MAP_MARKER_DOWN);
		
		foursquareManager = new FoursquareManager ();

		//Stuff at the location
		for (int i = 0; i < GhostWaveManager.Instance.CurrentWave.GhostCount; i++) {
			GameObject marker = Instantiate (ghostLocationPrefab) as GameObject;
			marker.transform.parent = ghostLocationParent;
			// Each marker is parked at local x 5000 until it is used.
			marker.transform.localPosition = new Vector3 (5000.0f, 0.0f, 0.0f);
			activeMarkers.Add(marker);
		}
		
		AchievementManager.Instance.ForceUpdateAchievements();
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.SHOW_APPRATER);
		
		
		battleResultData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (MapMarkerPressed, BRATEVELEventDefines.MAP_MARKER_DOWN);
	}
	
	public ArrayList GetMarkers()
	{
		// ArrayList.Clone is shallow, so callers get their own list but the same marker objects.
		return (ArrayList)activeMarkers.Clone ();
	}
	
	public void Refresh (GeoLocation geo)
	{
		currentGeo = geo;
		GetNewData ();
	}

	void GetNewData ()
	{
		// The cache is used only when online; offline mode always goes through RetrieveVenues. On
		// a cache hit VenuesDelegate runs at once, inside this call.
		if (!PlayerStats.Instance.OfflineMode && MapDataManager.Instance.IsVenueListCached (currentGeo)) {
			VenuesDelegate (MapDataManager.Instance.VenueList);
			return;
		}
		
		foursquareManager.RetrieveVenues (currentGeo, VenuesDelegate, visibleScanRadius);
	}
	
	bool MapMarkerPressed (object mapMarkerPressed)
	{
		MapMarkerButtonClick clickedMarker = (MapMarkerButtonClick)mapMarkerPressed;
		// Taps are handled only when the tapped venue's name differs from locationName.
		if (locationName != clickedMarker.Venue.Name) {
			if (currentMapMarker && currentMapMarker != clickedMarker.gameObject) {
				currentMapMarker.GetComponent<MapMarkerAnimator> ().StayHighlighted = false;
			}
			// A different marker moves the popup through SetMarker and clears en-route mode, and
			// CancelButtonPressed unfades every marker. Tapping the current marker again only
			// reopens the popup.
			if (clickedMarker.gameObject != currentMapMarker) {
				popUp.SetMarker (clickedMarker.gameObject);
				atDestination = false; //reset 'enroute' mode
				CancelButtonPressed ();
			} else {
				popUp.Open (); //otherwise, just re-open the popup
			}
			currentMapMarker = clickedMarker.gameObject;
			// The selection is copied into the difficulty, the ghost to generate and
			// battleResultData, which FightNowClicked keeps alive across the scene change.
			DifficultyManager.Instance.GhostDifficulty = clickedMarker.Difficulty;
			GhostManager.Instance.GhostToGenerate = clickedMarker.GhostName;
			battleResultData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION, clickedMarker.Venue.CategoryName);
			battleResultData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION_ID, clickedMarker.Venue.ID);
			battleResultData.SetValueWithKey(BattleResultData.WAVE_MARKER_INDEX, clickedMarker.IndexInWave.ToString());
		}

		return false;
	}
	
	void RefreshMarkers (GeoLocation center)
	{
		GhostWave currentWave = GhostWaveManager.Instance.CurrentWave;
		List<GhostLevelTuple> ghostTupleList = currentWave.GhostLevelTupleList;
		
		// Marker i takes index i, its captured sprite and its difficulty from ghost tuple i. A
		// marker keeps its venue while that venue is still displayed. Otherwise it takes the first
		// displayed venue that no marker holds, and its animator is reset.
		for (int i = 0; i < activeMarkers.Count; i++) {

			GameObject mapMarker = (GameObject) activeMarkers [i];
			MapMarkerButtonClick mapMarkerButtonClick = mapMarker.GetComponent<MapMarkerButtonClick> ();
			mapMarkerButtonClick.IndexInWave = i;
			mapMarkerButtonClick.SetSprite (ghostTupleList[i].IsCaptured);
			FoursquareVenue markersVenue = mapMarkerButtonClick.Venue;
			
			if (!displayedVenues.Contains(markersVenue)) {
				FoursquareVenue venue = GetUnusedVenue ();
				if (venue != null) {
					mapMarkerButtonClick.Venue = venue;
				}
				MapMarkerAnimator animator = mapMarker.GetComponent<MapMarkerAnimator>();
				animator.Reset();
			}
			
			mapMarkerButtonClick.Difficulty = ghostTupleList[i].GhostLevel;
			// A marker still without a venue is removed and destroyed, and i is decremented so
			// that the marker which shifts into slot i is not skipped.
			if (mapMarkerButtonClick.Venue == null) {
				activeMarkers.Remove (mapMarker);
				i--;
				Destroy (mapMarker);
			} else {
				int ghostNamesIndex = (int)ghostTupleList[i].GhostName;
				mapMarkerButtonClick.GhostName = GhostManager.Instance.GhostNames[ghostNamesIndex];
			}
		}
		
		// newMarkers is public for other components to read; the map view is told to place markers
		// around center.
		newMarkers = true;
		mapView.MarkersReady (center);
	}
	
	/// <summary>
	/// Returns true when the venue is closer than markerSpereation to any venue already chosen, so
	/// the choice is greedy in list order.
	/// </summary>
	bool IsOverLappingWithMarker (FoursquareVenue venue)
	{
		foreach (FoursquareVenue marker in displayedVenues) {
			float distance = MapHelper.DistanceFromGeoPoints (venue.Geo, marker.Geo);
			if (distance < markerSpereation) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the first displayed venue that no active marker carries, or null when every one is
	/// taken.
	/// </summary>
	FoursquareVenue GetUnusedVenue ()
	{
		foreach (FoursquareVenue venue in displayedVenues) {
			UnityEngine.Object marker = MarkerForVenue (venue);
			if (marker == null) {
				return venue;
			}
		}
	
		return null;
	}
	
	GameObject MarkerForVenue (FoursquareVenue venue)
	{
		return MarkerForVenue (venue, activeMarkers);
	}
	
	/// <summary>
	/// Matches by venue ID rather than by reference and skips markers that have no venue.
	/// </summary>
	GameObject MarkerForVenue (FoursquareVenue venue, ArrayList list)
	{
		foreach (GameObject mapMarkerGO in list) {
			MapMarkerButtonClick mapMarkerButtonClick = mapMarkerGO.GetComponent<MapMarkerButtonClick> ();
			if (mapMarkerButtonClick.Venue != null && mapMarkerButtonClick.Venue.ID == venue.ID)
				return mapMarkerGO;
		}
		return null;
	}
	
	void VenuesDelegate (FoursquareVenueList currentVenueList)
	{
		// Stores the result only when online and when nothing is cached yet for currentGeo.
		if (!PlayerStats.Instance.OfflineMode && !MapDataManager.Instance.IsVenueListCached (currentGeo)) {
			//Cache this venueList
			MapDataManager.Instance.SetVenueList (currentGeo, currentVenueList);
		}
		
		// Unity's overloaded comparison makes this false once the component is destroyed, so a
		// callback that arrives late does nothing.
		if (this != null) {
			displayedVenues = new ArrayList ();
			int index = 0;
					
			ArrayList venueList = currentVenueList.ListByDistance ;
			
			// Venues are taken nearest first and kept when they do not overlap the ones already
			// kept. When the list runs out, CreateVenue appends generated venues for currentGeo,
			// so 3 real venues with the default of 7 are topped up with generated ones. The cap of
			// 200 ends the loop if the generated venues keep overlapping.
			while (displayedVenues.Count < maxVenuesByDistanceCount && index < 200) {
				if (index >= venueList.Count) {
					venueList.Add(foursquareManager.CreateVenue(currentGeo));
				}
				
				FoursquareVenue venue = (FoursquareVenue) venueList[index++];
				if (!IsOverLappingWithMarker (venue)) {
					displayedVenues.Add (venue);
				}
			}
			
			// Unity's bool conversion is false when the scroller is unassigned or destroyed.
			if ( (bool) newsScroller ) {
				newsScroller.VenuesChanged(displayedVenues);
			}
			
			// Markers are centred on the list's CenterGeo, not on currentGeo.
			RefreshMarkers (currentVenueList.CenterGeo);
		} else {
			Debug.LogWarning ("MarkerManager has been Destroyed");
		}
	}
	
	//This gets called when the map camera starts to move!
	public void ClearCurrent (bool instant = false)
	{
		// Clearing currentMapMarker makes the next tap on that same marker go through SetMarker
		// again instead of only reopening the popup.
		popUp.Close (instant);
		currentMapMarker = null;
	}
	
	#region Option Buttons
	
	public void FightNowClicked ()
	{
		// Don't double fire on fight now button pressed
		if (!hasFightNowClicked) {
			// The flag is never cleared, so only the first click starts the transition.
			hasFightNowClicked = true;
		audioManager.PlayAudio ( AudioManager.GENERAL_CLICK );
		// atDestination is set by the location button and cleared by cancel or a newly chosen marker.
		if (atDestination) {
			BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.EN_ROUTE_STARTED);
			battleResultData.SetValueWithKey(BattleResultData.IS_GO_TO_LOCATION, "true");

		}
		// battleResultData survives the scene load so the pre-battle scene can read the selection.
		DontDestroyOnLoad (battleResultData.gameObject);
		SceneManager.Instance.TransitionToPreBattle ();
		}
		
	}
	
	public void LocationButtonClicked ()
	{
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.EN_ROUTE_CLICKED);
		// Setting CancelMode switches the popup's button to cancel; SetFade then fades every
		// marker except the current one.
		popUp.CancelMode = true;
		atDestination = true;
		SetFade ();
	}
	
	public void CancelButtonPressed ()
	{
		popUp.CancelMode = false;
		atDestination = false;
		SetFade ();
	}
	
	void SetFade ()
	{
		MapMarkerAnimator[] markerArray = mapMarkerParent.GetComponentsInChildren<MapMarkerAnimator>();
		foreach (MapMarkerAnimator marker in markerArray) {
			// In cancel mode every marker except the current one is faded; outside cancel mode
			// every marker is unfaded.
			if (!popUp.CancelMode || marker.gameObject != currentMapMarker) { //don't fade the one you are enroute to go to. It already faded.
				marker.Faded = popUp.CancelMode;
			}
		}
	}
	#endregion
}
