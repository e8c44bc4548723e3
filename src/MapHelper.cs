using UnityEngine;

public class MapHelper
{
	public static readonly string MAPS_API_KEY = "YOUR_MAPS_API_KEY";

	/// <summary>
	/// Great-circle distance in whole metres, truncated; about 111 m per 0.001 degrees of latitude.
	/// </summary>
	public static int DistanceFromGeoPoints(GeoLocation geo1, GeoLocation geo2)
	{
		float earthRadius = 6371;//in kilometres
        // Mathf.Deg2Rad is pi/180, turning degrees into radians.
        float dLat = (geo2.lat - geo1.lat) * Mathf.Deg2Rad; //i.e. (geo2.lat - geo1.lat)/180*PI
        float dLon = (geo2.lon - geo1.lon) * Mathf.Deg2Rad; //so just the
        float lat1 = geo1.lat * Mathf.Deg2Rad; //given coordinates are in degree
        float lat2 = geo2.lat * Mathf.Deg2Rad; //we need to convert them into radians
        //Haversine formula
        float a = Mathf.Sin(dLat/2)*Mathf.Sin(dLat/2) + Mathf.Sin(dLon/2) * Mathf.Sin(dLon/2) * Mathf.Cos(lat1) * Mathf.Cos(lat2); 
        float c = 2 * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1 - a)); 
        float distanceApart = earthRadius * c;
        distanceApart = distanceApart * 1000; //converted to meters
        // Truncated toward zero, so 185.9 m becomes 185 and fails the strict over-185 check.
        return (int)distanceApart;
	}
}
