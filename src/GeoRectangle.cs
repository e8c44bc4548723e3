/*
 * Plain latitude/longitude bounds, filled by FoursquareManager around the player to place
 * generated venues.
 */
using UnityEngine;

public class GeoRectangle
{
	public float maxLat;
	public float minLat;
	public float maxLon;
	public float minLon;
	
	public GeoRectangle()
	{
		
	}
	
	public override string ToString()
	{
		return "Max Lon: " + maxLon + " Min Lon: " + minLon + "Max Lat: " + maxLat + " Min Lat: " + minLat;
	}
	
}
