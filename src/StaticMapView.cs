using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the downloaded static map on this plane and converts geo coordinates into positions on it
/// for the player and venue markers.
/// </summary>
[RequireComponent(typeof(Plane), typeof(MeshRenderer))]
public class StaticMapView : MonoBehaviour {

    [SerializeField]
    private int zoom = 17;
    [SerializeField]
    private int maxZoom = 19;
    [SerializeField]
    private int minZoom = 10;
    [SerializeField]
    private int sizeX = 640;
    [SerializeField]
    private int sizeY = 640;
    [SerializeField]
    private GeoLocation myGeo = new GeoLocation(0, 0);
    [SerializeField]
    private float distanceToRefresh = 200;
    [SerializeField]
    private float textureDistanceToRefresh = 100f;
    [SerializeField]
    private float geoRefreshFrequency = 20; //in seconds
    [SerializeField]
    private GeoLocation defaultLocation = new GeoLocation(-74.006676f, 40.71974f); //NYC
    [SerializeField]
    private Camera camera2D;
    [SerializeField]
    private GameObject playerGO;  //your game piece
    [SerializeField]
    private float bounceDelay = 1;
    [SerializeField]
    private float notifyMarkersDelay = 1;
    [SerializeField]
    private MarkerManager markerManager;
    [SerializeField]
    private LoadingOverlay loadingOverlay;
    [SerializeField]
    private NewsScroller newsScroller;
    [SerializeField]
    private BounceScript missionBouncer;
    private float centeringSpeedFactor = 2f; //this is the default factor it speeds itself up by if you want to snap it back a little faster?

    GeoLocation mapCenterGeo = new GeoLocation(0, 0);//this is the dead center of the map
    static Rect defaultRect = new Rect(0, 0, 0, 0);
    Rect mapRect = defaultRect;
    Transform parentTransform;

    bool shouldCenterToUser;
    float timeElapedForCentering;
    float geoTimer = 100;
    GMapTypeEnum mapType;
    Texture2D mapTexure = null;
    bool markersReady;
    bool mapReady = false;
    GeoLocation lastGeo = null;
    GeoLocation lockedLocation = null;
    AudioManager audioManager;
    bool waveCompleteForceRefresh = false;

    public int Zoom
    {
        get { return zoom; }
        set {
                int previousZoom = zoom;
                // The zoom is kept within minZoom..maxZoom, and the map rect is rebuilt only when
                // the clamped value actually changes.
                zoom = Mathf.Clamp(value, minZoom, maxZoom);
                if(previousZoom != zoom)
                    ZoomLevelChanged();
            }
    }

    void ZoomLevelChanged() {//when you reset th zoom, you need a new rect
        CreateMapRect();
    }

    public Texture2D MapTexture
    {
        get {  return mapTexure; }
    }

    public string DefaultMapName
    {
        get 
        {
            // The high-resolution fallback pairs with the scale=2 request made for the same
            // quality setting.
            if(QualitySettingsManager.Instance.IsSuperHD())
            {
                return "Textures/staticmapSHD";
            } else 
            {
                return "Textures/staticmap";
            } 
        }
    }

    public void CenterToUser() {//centers camera to user, if different from last place
        shouldCenterToUser = true;
        timeElapedForCentering = 0;
    }

    /// <summary>
    /// Copies the current position so that later changes to myGeo cannot move the lock.
    /// </summary>
    public void LockLocation() {
        lockedLocation = new GeoLocation(myGeo.lon, myGeo.lat);
    }

    public void UnlockLocation() {
        lockedLocation = null;
    }

    public void Refresh() {
    }

    void Start() {
        if(loadingOverlay)
        {
            loadingOverlay.Open(true);//set map to open instantly
        }

        //set this static bool to false from start
        PlayerStats.Instance.TempOfflineFlag = false;

        audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();

        BRATEVELEventManager.Instance.AddListener(WaveRewardCollected, BRATEVELEventDefines.WAVE_REWARD_COLLECTED);

        if(Input.location.status != LocationServiceStatus.Running)
            Input.location.Start();

        parentTransform = transform.parent;

        if(PlayerStats.Instance.OfflineMode)
        {
           myGeo = defaultLocation.Copy();
        }
        else
        {
            SetUserLocation();
        }
        
        
        // Reopening the screen reuses the previous centre, so the cached texture URL can match and
        // the download is skipped.
        if(MapDataManager.Instance.LastGeo != null)
        {
            mapCenterGeo = MapDataManager.Instance.LastGeo;
        }
        else
        {
            mapCenterGeo = myGeo.Copy();
        }

        // lastGeo starts at the map centre, so the first refresh check measures how far the player
        // is from the map, not from the last GPS fix.
        lastGeo = mapCenterGeo.Copy();
        
        StartCoroutine(LoadMapFromWeb());
    }

    void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener(WaveRewardCollected, BRATEVELEventDefines.WAVE_REWARD_COLLECTED);
        StopAllCoroutines();

        //remember where the map was centered for next time
        if(!PlayerStats.Instance.OfflineMode)
        {
            // Not saved in offline mode, so the default location never becomes the remembered
            // centre.
            MapDataManager.Instance.LastGeo = mapCenterGeo;
        }
    }

    //function to load texture separately
    IEnumerator LoadMapFromWeb()
    {
        //immediately clear out current markers & refresh
        markerManager.ClearCurrent(true);
        mapReady = false;
        markersReady = false;

        //check to see if we have downloaded new venues
        markerManager.Refresh(mapCenterGeo);
        
        float mapSizeX = sizeX;
        float mapSizeY = sizeY;

        int mapZoom = Zoom;                
        
        string scaleString = string.Empty;
        if(QualitySettingsManager.Instance.IsSuperHD())
        {
            scaleString = "&scale=2";
        }
        // The URL also serves as the cache key, so any change to its text makes the cached texture
        // miss.
        string url = "https://maps.google.com/maps/api/staticmap" +
                            "?key=" + MapHelper.MAPS_API_KEY +
                            "&center=" + mapCenterGeo.lat + "," + mapCenterGeo.lon + scaleString +
                            "&zoom=" + mapZoom + "&size=" + mapSizeX + "x" + mapSizeY +
                            "&format=jpeg" +
                            "&maptype=" + mapType.ToString() +
                            "&sensor=false&mobile=true" +
                            "&style=" + WWW.EscapeURL("feature:poi|hue:0xaaff00|saturation:-18|lightness:-5") +//(C1) set to green
                            "&style=" + WWW.EscapeURL("feature:road.arterial|gamma:0.99|hue:0x99ff00|saturation:-74|lightness:-14") +//(C2) muted green
                            "&style=" + WWW.EscapeURL("feature:water|lightness:-20|saturation:-71|hue:0x00f6ff") + //(C3) cool blue
                            "&style=" + WWW.EscapeURL("feature:landscape|visibility:on|hue:0xaaff00|lightness:-8|saturation:3") + //(C4) set to green a bit more pronounced
                            "&style=" + WWW.EscapeURL("feature:road|element:labels|visibility:on|hue:0x91ff00|saturation:9|lightness:11") + //(L0) changed v vs visibility and colour changes
                            "&style=" + WWW.EscapeURL("feature:road.local|hue:0xa1ff00|saturation:20|lightness:-5") + //(C5) make roads greenish vs green
                            "&style=" + WWW.EscapeURL("feature:road.highway|hue:0x99ff00|lightness:-24|saturation:-78") + //(C6) make roads greenish vs green
                            "&style=" + WWW.EscapeURL("feature:poi.park|hue:0xb2ff00|lightness:5|saturation:15") + //(C7) make poi.park slightly lighter
                            "&style=" + WWW.EscapeURL("feature:transit.station|element:labels|visibility:off"); //(L1) turn off transit station labels

        if(PlayerStats.Instance.OfflineMode)
        {
            PlayerStats.Instance.TempOfflineFlag = true;
            // Yielding the assignment only waits one frame; the texture is already set when it
            // resumes.
            yield return mapTexure = (Texture2D)Resources.Load(DefaultMapName);
        }
        else if(MapDataManager.Instance.IsTextureCached(url))
        {
            mapTexure = MapDataManager.Instance.MapTexture;
        }
        else
        {
            WWW www = new WWW(url);
            yield return www;
            if(string.IsNullOrEmpty(www.error))
            {
                MapDataManager.Instance.SetTexture(www.url, www.texture);
                mapTexure = www.texture;
            }
            else
            {
                Debug.Log("Maps error: " + www.error);
                PlayerStats.Instance.TempOfflineFlag = true;
                yield return mapTexure = (Texture2D)Resources.Load(DefaultMapName);
            }
        }
        
        loadingOverlay.Open();

        // The loader scene applies mapTexure to the renderer, so mapTexure has to be set before
        // this point.
        yield return Application.LoadLevelAdditiveAsync(SceneNameDefines.STATIC_MAP_ASYNC_LOADER);

        CreateMapRect();

        // Markers are placed by whichever of this method or MarkersReady finishes second; both flags
        // are cleared when a load starts.
        mapReady = true;
        
        if(markersReady) {//if the markers finished loading, place them where they are supposed to be
            PlaceMarkersOnMap();
        }
    }

    IEnumerator BounceAfterDelay()//hack to prevent the instant bouncing done by OmniJumpAnim
    {
        yield return new WaitForSeconds(bounceDelay);
        missionBouncer.enabled = true;
    }

    IEnumerator NotifyMarkersLoaded()
    {
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.MAP_MARKERS_LOADED);

        yield return new WaitForSeconds(notifyMarkersDelay);
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.MAP_IS_READY);

    }

    private void PlaceMarkersOnMap() {
        
        StartCoroutine(BounceAfterDelay());
        newsScroller.Begin();

        if(MissionController.Instance.HaveTrackedMissionsUpdated) {
            MissionController.Instance.HaveTrackedMissionsUpdated = false;
            audioManager.PlayAudio(AudioManager.TELEPHONE);
        }

        ArrayList markerArray = markerManager.GetMarkers();

        foreach(GameObject go in markerArray)
        {
            if(go.GetComponent<MapMarkerButtonClick>().Venue != null)
            {
                GeoLocation geo = go.GetComponent<MapMarkerButtonClick>().Venue.Geo;
                PlaceGameObjectFromGeoToMap(go, geo);
            }
        }
        
        // NotifyMarkersLoaded runs only when the marker list is new, so a redraw with the same
        // list sends no events.
        if(markerManager.newMarkers) {//if in a different function, notify markers if there was a new list uploded
            StartCoroutine(NotifyMarkersLoaded());
            markerManager.newMarkers = false;
        }

        loadingOverlay.Close(false);

    }

    public void MarkersReady(GeoLocation geo) {
        // Answers for an earlier map centre are ignored, because the markers would be placed
        // against the wrong centre.
        if(geo.Equals(mapCenterGeo)) {//oni jump is up to date
            
            FoursquareVenue fsVenue = ((GameObject)markerManager.GetMarkers()[0]).GetComponent<MapMarkerButtonClick>().Venue;
            
            // In offline mode only generated venues are accepted; otherwise the refresh is asked
            // for again.
            if (PlayerStats.Instance.OfflineMode && !fsVenue.IsGenerated) {
                markerManager.Refresh(mapCenterGeo);
            }
            else {
                markersReady = true;
                
                if(mapReady) {//if the map finished loading, place them where they are supposedttoe
                    PlaceMarkersOnMap();
                }
            }
        }
    }

    // Update is called once per frame
    void Update () {
        geoTimer += Time.deltaTime;
        
        if(shouldCenterToUser)
        {
            timeElapedForCentering += Time.deltaTime;
            // The interpolation factor grows each frame, so the recentring speeds up and reaches
            // zero once it passes 1.
            parentTransform.localPosition = Vector3.Lerp(parentTransform.localPosition, Vector3.zero, timeElapedForCentering * centeringSpeedFactor);
        }
        
        if(parentTransform.localPosition == Vector3.zero)
        {   //we should be centered now... no need for this anymore.
            shouldCenterToUser = false;
        }
        
        if(!PlayerStats.Instance.OfflineMode) {
            // While the position still equals the default location, it is polled every frame
            // instead of waiting for the timer.
            if(myGeo.Equals(defaultLocation) || geoTimer > geoRefreshFrequency)
            {
                SetUserLocation();
                geoTimer = 0;
            }
        }
        
        // A locked location or an unfinished map keeps the map still; lastGeo just follows the
        // player during that time.
        if(lastGeo != null && lockedLocation == null && mapReady) {
            float distance = MapHelper.DistanceFromGeoPoints(myGeo, lastGeo);
            if(distance > distanceToRefresh ||
                playerGO.transform.localPosition.magnitude > textureDistanceToRefresh ||
                waveCompleteForceRefresh) {
                mapCenterGeo = myGeo.Copy();
                StartCoroutine(LoadMapFromWeb());
                // This copies into the existing lastGeo, so the reference kept elsewhere stays the
                // same.
                lastGeo.Copy(myGeo);
                waveCompleteForceRefresh = false;
            }
        }
        else {
            lastGeo = myGeo.Copy();
        }
        
        PlaceGameObjectFromGeoToMap(playerGO, myGeo);
    }
    
    private void PlaceGameObjectFromGeoToMap(GameObject go, GeoLocation geo)
    {
        // The offsets are in degrees.
        float relativeLon = -mapCenterGeo.lon + geo.lon;
        float relativeLat = -mapCenterGeo.lat + geo.lat;
        
        // The size is doubled per zoom step. At zoom 17 the factor is 2^15 = 32768; a 0.001°
        // offset gives 0.001/180 * 320 * 32768 ≈ 58 for a 640 wide rect.
        float goScreenX = relativeLon / 180 * (mapRect.width / 2) * Mathf.Pow(2, Zoom - 2);
        float goScreenY = relativeLat / 90 * (mapRect.height / 2) * Mathf.Pow(2, Zoom - 2);
        
        goScreenX += transform.position.x;
        goScreenY += transform.position.y;
        
        
        go.transform.position = new Vector3(goScreenX, goScreenY, 0);
        
        Vector3 newPosition = go.transform.localPosition;
        // Lower y gives a more negative z, so markers lower on screen are drawn in front. For
        // example, y = 0 gives z = -1.
        newPosition.z = -(1000 - go.transform.localPosition.y) / 1000;
        go.transform.localPosition = newPosition;
        
    }
    
    void CreateMapRect()//create map rect for edge case stuff
    {
        
        if(gameObject == null) {//dont run the function if you are in transition scene
            return;
        }
        
        // The x and y come from screen space while the width and height come from world bounds;
        // only the width and height are used in placement.
        Vector3 screenCenter = camera2D.WorldToScreenPoint(renderer.bounds.center);
        Vector3 dimensions = renderer.bounds.size;
        mapRect = new Rect(screenCenter.x - dimensions.x / 2, screenCenter.y - dimensions.y / 2, dimensions.x, dimensions.y);
    }

    void SetUserLocation() {
        LocationInfo location = Input.location.lastData;
        
        // A longitude of exactly 0 is taken to mean no fix yet.
        if(location.longitude != 0) {
            
            myGeo.Set(location.longitude, location.latitude);
        }
        else if(myGeo.lon == 0) {
            myGeo = defaultLocation.Copy();
        }
    }

    bool WaveRewardCollected(object obj) {
        waveCompleteForceRefresh = true;
        // Returns false to the event manager after flagging that the map should refresh on the
        // next Update.
        return false;
    }
}
