/*
 * Fetches nearby venues from the Foursquare venue search API and hands the list to the caller's
 * delegate. When offline, or when the request or its parsing fails, it falls back to made-up
 * venues placed at random. RetrieveVenues runs a coroutine on the UnityHelper singleton that first
 * sets a rectangle around the player and then requests and parses the JSON. Made-up venues are
 * drawn from a fixed name/category table and scattered inside that rectangle.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Venue built in code rather than from JSON. It overrides each JSON-reading virtual member, so the
/// base's unset JSON object is not used for them.
/// </summary>
public class FakeFourSquareVenue : FoursquareVenue
{
	private string name;
	private string id;
	private int distance;
	private string categoryName;
	
	
	public FakeFourSquareVenue(string name, int distance, GeoLocation geo, string categoryName)
	{
		this.name = name;
		// The ID is a random number from 0 to 999 as text, so two generated venues can share an ID
		// and then count as the same venue in FoursquareVenueList.Contains.
		this.id = (Random.Range(0, 1000)).ToString();
		this.distance = distance;
		this.geoLocation = geo;	
		this.categoryName = categoryName;
	}
	
	public override string Name { get { return name; } }
	public override string ID { get { return id; } }
	public override int Distance { get { return distance; } }
	public override bool IsGenerated { get { return true; } }
	public override string CategoryName { get { return categoryName; } }
	public override int PkeActivity { get { return 0; } }
}

public class FoursquareManager
{
	private UnityHelper unityHelper;
	private readonly float limit = 50f;
	private GeoRectangle geoRectangle = new GeoRectangle();
	private float maxLong = 0.005493165f;
	private float maxLat = 0.002746582f;

    /// <summary>
    /// Rows of a display name and a category name; CreateVenue picks one row at random.
    /// </summary>
    string[,] offlineVenues = new string[,] { 
        {"Library Ruins", "Library"}, 
        {"Old Indian Burial Ground", "Burial Ground"}, 
        {"Psycho-Kinetic Energy Spike", "Misc"}, 
        {"Battleground Site", "Museum"}, 
        {"Schoolyard", "School"},
        {"Coffee Shop", "Coffee Shop"}, 
        {"Bed & Breakfast", "Hotel"}, 
        {"Abandoned Hospital Grounds", "Hospital"}, 
        {"Police Checkpoint", "Police Station"}, 
        {"Apartment Building", "Residential Building"}, 
        {"Bungalow", "Residential Building"}, 
        {"Office Building", "Office"}, 
        {"Bank", "Bank"}
    };
	
	public FoursquareManager()
	{
		unityHelper = UnityHelper.Instance;
	}
	
	public void RetrieveVenues(GeoLocation geo,RetrieveVenuesDelegate retrieveVenuesDelegate, int radius)
	{
		unityHelper.StartCoroutine(RetrieveVenuesFromWeb(geo, retrieveVenuesDelegate, radius));
	}
		
	IEnumerator RetrieveVenuesFromWeb(GeoLocation geo,RetrieveVenuesDelegate retrieveVenuesDelegate, int visibleScanRadius)
	{
		CalculateGeoRectangle(geo);
		WWW www=null;
		if(!PlayerStats.Instance.OfflineMode){
			MapDataManager.FoursquareContainer container = MapDataManager.Instance.GetFoursquareKey();
			string url = "https://api.foursquare.com/v2/venues/search?ll=" + geo.lat + "," + geo.lon + "&limit=" + limit + "&radius=" + visibleScanRadius + "&intent=browse&client_id=" + container.clientID + "&client_secret=" + container.clientSecret + "&v=20120118";
			www = new WWW(url);
			yield return www;
		}
		FoursquareVenueList venuesList = null;
        // Offline mode, a network error or a null parse result all lead to the generated-venue
        // branch. A list that parsed but came out empty is passed on as is.
        if (www != null && string.IsNullOrEmpty(www.error))        
        {
            venuesList = DeserializeVenues(www.text,visibleScanRadius);
		}
		if(venuesList!=null){
			venuesList.CenterGeo=geo;
			retrieveVenuesDelegate(venuesList);
		}else{
			// generate fake venues dependent on player location
			venuesList=new FoursquareVenueList();
			// Ten venues are created, but FoursquareVenueList.Add drops any at 185 m or less from
			// the player, so the list may end up shorter.
			for (int i=0; i<10; i++)
			{
				venuesList.Add(CreateVenue(geo));
			}
			venuesList.Sort();
			venuesList.CenterGeo=geo;
			retrieveVenuesDelegate(venuesList);
		}
	}
	
	public FoursquareVenue CreateVenue(GeoLocation center)
    {
        // Length of a 2-D array counts every cell, so 26 cells / 2 = 13 rows, and Range picks 0 to
        // 12 because its integer maximum is exclusive.
        int rand = Random.Range(0, offlineVenues.Length / 2);
        string name = offlineVenues[rand, 0];

		// Random.value lies in 0 to 1 and the latitude span is about 0.0055 degrees. The modulo
		// wraps the value into an offset inside the span, which is then added to the minimum.
		float lat = (Random.value % (geoRectangle.maxLat-geoRectangle.minLat)) + geoRectangle.minLat;
		float lon = (Random.value % (geoRectangle.maxLon-geoRectangle.minLon)) + geoRectangle.minLon;
		
		GeoLocation location = new GeoLocation(lon, lat);
        int distance = MapHelper.DistanceFromGeoPoints(center, location);

        string categoryName = offlineVenues[rand, 1];

        return new FakeFourSquareVenue (name, distance, location, categoryName);
    }
	
	private FoursquareVenueList DeserializeVenues(string serverResponse,int visibleScanRadius)
	{
		if (this == null)
		{
			Debug.LogWarning("Foursquare Manager has been destroyed");
			return null;
		}
		
		FoursquareVenueList venueList = new FoursquareVenueList();
		JSONObject json = new JSONObject(serverResponse);
		// A quota error in the meta block moves MapDataManager on to its next key for later
		// requests; this response is still parsed below.
		JSONObject metaObj = json.GetField(FoursquareDefines.META);
		if (metaObj!=null)
		{
			JSONObject errorObj = metaObj.GetField(FoursquareDefines.ERROR_TYPE);
			if (errorObj!=null)
			{
				string error_type = JSONObject.GetString(errorObj);
				if (!string.IsNullOrEmpty(error_type) && error_type.Equals(FoursquareDefines.QUOTA_ERROR_TYPE))
				{
					MapDataManager.Instance.NextFoursquareKey();
				}
			}
		}
		
		JSONObject responseObj = json.GetField(FoursquareDefines.RESPONSE);
		JSONObject venues = responseObj != null ? responseObj.GetField(FoursquareDefines.VENUES) : null;
		if (venues==null)
		{
			Debug.LogWarning("Bad Foursquare Responce");
			return null;
		}
		// Venues farther than twice the scan radius, and those reported at distance 0, are left
		// out.
		int maxRange = visibleScanRadius*2;
		
		if (venues != null)
		{
			foreach(JSONObject venue in venues.list)
			{
				if (venue.type == JSONObject.Type.NULL)
				{
					continue;
				}
				FoursquareVenue fVenue = new FoursquareVenue(venue);
                if (fVenue.Distance <= maxRange)
                {
					if (fVenue.Distance != 0)
					{
						venueList.Add(fVenue);
					}
                }
			}
		}
		if (venueList.IsEmpty())
		{
			Debug.LogError("Empty JSON Foursquare venues");
		}else{
	        venueList.Sort();
		}
		return venueList;
	}

	/// <summary>
	/// Sets the bounds to the centre plus and minus maxLong and maxLat. CreateVenue reads these
	/// bounds, so this must run first.
	/// </summary>
	private void CalculateGeoRectangle(GeoLocation geo)
	{
		geoRectangle.maxLon = maxLong + geo.lon;
		geoRectangle.minLon = -maxLong + geo.lon;
		geoRectangle.maxLat = maxLat + geo.lat;
		geoRectangle.minLat = -maxLat + geo.lat;		
	}
}
