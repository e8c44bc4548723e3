/*
 * Keeps map and venue data beyond the map scene through one instance registered in Awake: the last
 * map center, the downloaded map texture with its request URL, the venue list with the location it
 * was fetched for, and a rotating set of API key pairs. The cache checks compare a request against
 * the stored URL or location, and they never report a hit in offline mode.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class MapDataManager : MonoBehaviour {
    
    /// <summary>
    /// Assigned only in Awake, so a read before that logs an error and returns null.
    /// </summary>
    private static MapDataManager instance;
    public static MapDataManager Instance {
        get {
            if(instance == null)
            {
                Debug.LogError("Trying to reference the MapDataManager before it's set");
            }
            return instance;
        }
    }
    
    [System.Serializable]
    public class FoursquareContainer {
        public string clientID;
        public string clientSecret;
    }
    
    [SerializeField]
    private FoursquareContainer[] foursquareKeys;
    private int currentKeyIndex;

    private GeoLocation lastGeo;
    private GeoLocation fourSquareLocation;
    private FoursquareVenueList venueList;

    private string textureFilePath;
    private Texture2D mapTexture;
    private string textureUrl = string.Empty;
    
    /// <summary>
    /// Both accessors copy, so callers never hold the stored location itself; the getter returns
    /// null until a value is set.
    /// </summary>
    public GeoLocation LastGeo {
        get {
            if(lastGeo == null)
            {
                return null;
            }
            return lastGeo.Copy();
        }
        set {
            lastGeo = value.Copy();
        }
    }

    public Texture2D MapTexture
    {
        get { 
            if(mapTexture != null)
            {
                return mapTexture;
            } else {
                return null;
            }
        }
    }

    //testing b/c loading resource from disk uses too much memory... main thread + limited memory on Unity
    public bool IsTextureCached(string url)
    {
        // A hit needs online mode, the exact same URL, and either the texture in memory or a file
        // at the cache path set in Awake.
        if(!PlayerStats.Instance.OfflineMode && textureUrl == url)
        {
            if(mapTexture != null || File.Exists(textureFilePath))
            {
                return true;
            }
        }

        return false;
    }

    //set the mapTexture
    public void SetTexture(string url, Texture2D texture)
    {
        // Nothing is stored on the lowest-end quality setting, so IsTextureCached keeps returning
        // false there.
        if(!QualitySettingsManager.Instance.IsLowestEnd())
        {
            mapTexture = texture;
            textureUrl = url;
        }
    }

    public FoursquareVenueList VenueList {
        get { return venueList; }
    }
    
    public bool IsVenueListCached(GeoLocation geo) {
        
        if(!PlayerStats.Instance.OfflineMode && geo.Equals(fourSquareLocation) && venueList != null) {
            return true;
        }
        return false;
    }
    
    public void SetVenueList(GeoLocation geo, FoursquareVenueList list) {

        ArrayList nearbyVenues = list.ListByDistance;

        // If every venue is already generated, or the list is empty, i reaches Count and the
        // method returns without storing anything; for example, three generated venues give i = 3.
        int i = 0;
        while(i < (nearbyVenues.Count + 1))
        {
            if(i >= nearbyVenues.Count)//in all cases, the venue is already created, lets not do this
            {
                return;
            }
            
            if(!((FoursquareVenue)nearbyVenues[i]).IsGenerated)
            {
                break;
            }
            i++;
        }
        // Index 0 is the nearest venue in the distance-sorted list.
        PlayerStats.Instance.StayPuftLocationID = ((FoursquareVenue)nearbyVenues[0]).ID;

        venueList = list;
        fourSquareLocation = geo.Copy();
    }

    public FoursquareContainer GetFoursquareKey() {
        return foursquareKeys[currentKeyIndex];
    }

    public void NextFoursquareKey() {
        // The index wraps around, so with three keys, index 2 goes back to 0.
        currentKeyIndex = (currentKeyIndex + 1) % foursquareKeys.Length;
    }

    void Awake() {
        instance = this;
        
        textureFilePath = Application.temporaryCachePath + "/map_texture.png";

        currentKeyIndex = NGUITools.RandomRange(0, foursquareKeys.Length - 1);
    }
}
