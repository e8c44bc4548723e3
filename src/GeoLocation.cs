/*
 * Longitude/latitude pair in degrees, serializable so Unity can store it and show it in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class GeoLocation
{
	public float lon;
	public float lat;

	public GeoLocation (float lon, float lat) {
		this.lon = lon;
		this.lat = lat;
	}
	
	public void Copy (GeoLocation sourceLocation){
		lon = sourceLocation.lon;
		lat = sourceLocation.lat;
	}
	
	public GeoLocation Copy(){
		return new GeoLocation(lon,lat);
	}
	
	public void Set(float lon, float lat){
		this.lon=lon;
		this.lat=lat;
	}
	
	public override string ToString(){
		return "Lon: "+lon+" Lat: "+lat;
	}

	/// <summary>
	/// Compares floats exactly. This overload doesn't override object.Equals, so collections still
	/// compare by reference.
	/// </summary>
	public bool Equals(GeoLocation other){
		if (other != null && other.lat == lat && other.lon == lon){
			return true;
		}
		return false;
	}
}
