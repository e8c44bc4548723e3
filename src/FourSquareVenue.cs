/*
 * Wraps one venue object from a Foursquare JSON response. Most properties are read from the stored
 * JSON on each access, and only the coordinates are cached when the JSON is set.
 */
using UnityEngine;

/// <summary>
/// Class that represents a Foursquare venue. 
/// Takes a JSONObject as a constructor
/// </summary>
public class FoursquareVenue
{
	private JSONObject jVenue;
	protected GeoLocation geoLocation;
	protected bool isHotSpot;
	
	/// <summary>
	/// Leaves the JSON unset, for subclasses that override the members which read it.
	/// </summary>
	public FoursquareVenue()
	{
	}
	
	public FoursquareVenue(JSONObject jVenue)
	{
		DeserializeVenue(jVenue);
	}
	
	public JSONObject Venue { get { return jVenue; } }
	public virtual string Name { get { return JSONObject.GetString(jVenue.GetField(FoursquareDefines.VENUE_NAME)); } }
	public virtual string ID { get { return JSONObject.GetString(jVenue.GetField(FoursquareDefines.VENUE_ID)); } }
	/// <summary>
	/// The distance comes from the response's location object and is truncated to an int.
	/// </summary>
	public virtual int Distance { get { return (int)JSONObject.GetNumber(jVenue.GetField(FoursquareDefines.LOCATION).GetField(FoursquareDefines.DISTANCE)); } }
	public GeoLocation Geo { get { return geoLocation; } }
	/// <summary>
	/// Unique users count twice as much as check-ins, so 10 check-ins and 3 users give 16.
	/// </summary>
	public virtual int PkeActivity { get { return CheckinsCount + UsersCount*2; } }
	public bool IsHotSpot { get { return isHotSpot; } set { isHotSpot = value; } }
	public virtual bool IsGenerated { get { return false; } }
	/// <summary>
	/// Name of the first category flagged as primary, or an empty string when none is flagged or
	/// there is no categories field.
	/// </summary>
	public virtual string CategoryName 
	{ 
		get 
		{ 
				string categoryName = string.Empty;
				JSONObject categories = jVenue.GetField(FoursquareDefines.CATEGORIES);
				if (categories != null)
				{
						foreach(JSONObject category in categories.list)
						{
								if (JSONObject.GetBoolean(category.GetField(FoursquareDefines.PRIMARY_CATEGORY)))
								{
										categoryName = JSONObject.GetString(category.GetField(FoursquareDefines.VENUE_NAME));
										break;
								}
						}
				}
				
				return categoryName;
		}			
	}
	
	private JSONObject Stats { get { return jVenue.GetField(FoursquareDefines.STATS); } }
	private int CheckinsCount { get { return (int)JSONObject.GetNumber(Stats.GetField(FoursquareDefines.CHECKINS_COUNT)); } }
	private int UsersCount { get { return (int)JSONObject.GetNumber(Stats.GetField(FoursquareDefines.USERS_COUNT)); } }

		
	/// <summary>
	/// Keeps the JSON for the properties and builds the coordinates in GeoLocation's
	/// longitude-first order.
	/// </summary>
	public void DeserializeVenue(JSONObject jVenue)
	{
		this.jVenue = jVenue;
		JSONObject jLocation = jVenue.GetField(FoursquareDefines.LOCATION);
		geoLocation = new GeoLocation( 
			(float)JSONObject.GetNumber(jLocation.GetField(FoursquareDefines.LONGITUDE)), 
			(float)JSONObject.GetNumber(jLocation.GetField(FoursquareDefines.LATITUDE)));
	}
	
	public override string ToString()
	{
		return "Name: " + Name + " ID: " + ID + " " + geoLocation + " Distance: " + Distance + " PKE: " + PkeActivity;
	}
}
