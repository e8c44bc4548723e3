/*
 * Holds venues in two orders: a list sorted by distance ascending, and a hot-spot list of the same
 * venues sorted by activity descending. Add and Merge change only the distance list, and Sort
 * rebuilds the hot-spot list from it. Callers therefore sort after adding to keep the two lists in
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FoursquareVenueList
{
	System.Collections.ArrayList venuesArray;
	System.Collections.ArrayList hotSpotArray;
	
	System.Collections.IComparer pkeActivityComparer;
	System.Collections.IComparer distanceComparer;
	private GeoLocation centerGeo;
	/// <summary>
	/// Add rejects venues at this many metres or nearer.
	/// </summary>
	private float minVenueDistance = 185f;
	
	
	public FoursquareVenueList()
	{
		venuesArray = new System.Collections.ArrayList();
		hotSpotArray = new System.Collections.ArrayList();
		
		pkeActivityComparer = new FoursquareVenueList.SortPkeActivityDescendingHelper();
		distanceComparer = new FoursquareVenueList.SortDistanceAscendingHelper();
	}
	
	public System.Collections.ArrayList ListByDistance { get { return venuesArray; } }
	public System.Collections.ArrayList ListByPkeActivity { get { return hotSpotArray; } }
	/// <summary>
	/// Stores a copy, so later changes to the caller's GeoLocation don't move the centre.
	/// </summary>
	public GeoLocation CenterGeo { get { return centerGeo; } set { centerGeo = value.Copy(); } }

	public void Add(FoursquareVenue venue){
		if (venue.Distance>minVenueDistance) {
			venuesArray.Add(venue);
		}
	}
	
	/// <summary>
	/// Skips venues whose ID is already present. Unlike Add, it applies no minimum distance.
	/// </summary>
	public void Merge(FoursquareVenueList venueList){
		foreach (FoursquareVenue venue in venueList.venuesArray) {
			if(!Contains(venue)){
				venuesArray.Add (venue);
			}
		}
		Sort ();
	}
	
	/// <summary>
	/// Keeps venues closer than radius metres to myGeo, measured from their coordinates rather than
	/// the stored Distance. Sort then rebuilds the hot-spot list from the trimmed distance list.
	/// </summary>
	public void Trim(GeoLocation myGeo, float radius = 1000)
	{
		System.Collections.ArrayList trimmedList = new System.Collections.ArrayList();
		System.Collections.ArrayList trimmedActiveList = new System.Collections.ArrayList();
		
		foreach (FoursquareVenue venue in venuesArray)
		{
			float distance = MapHelper.DistanceFromGeoPoints(myGeo, venue.Geo);
			if (distance < radius)
			{
				trimmedList.Add(venue);
			}
		}
		
		foreach (FoursquareVenue venue in hotSpotArray)
		{
			float distance = MapHelper.DistanceFromGeoPoints(myGeo, venue.Geo);
			if (distance < radius)
			{
				trimmedActiveList.Add(venue);
			}
		}
		
		hotSpotArray = trimmedActiveList;
		venuesArray = trimmedList;
		
		Sort();
	}
	
	public bool Contains(FoursquareVenue venue){
		foreach (FoursquareVenue venueListItem  in venuesArray) {
			if(venueListItem.ID==venue.ID){
				return true;
			}
		}
		return false;
	}
	
	public void Clear(){
		venuesArray.Clear();
		hotSpotArray.Clear();
	}
	
	/// <summary>
	/// Sorts by activity, clones that order as the hot-spot list, then re-sorts the original by
	/// distance. The clone is shallow, so both lists share the same venue objects.
	/// </summary>
	public void Sort()
	{
		venuesArray.Sort(pkeActivityComparer);
		hotSpotArray = (System.Collections.ArrayList)venuesArray.Clone();
		venuesArray.Sort(distanceComparer);
	}
	
	public bool IsEmpty()
	{
		return venuesArray.Count == 0;
	}
	
	/// <summary>
	/// Type check shared by both comparers. If either item is not a venue, they log an error and
	/// report the pair as equal.
	/// </summary>
	protected abstract class FoursquareVenueSortingBase
	{
		protected bool ValidateType(object objectA, object objectB)
		{
			if (objectA is FoursquareVenue && objectB is FoursquareVenue)
			{
				return true;
			}
			return false;
		}
	}
		
	protected class SortDistanceAscendingHelper : FoursquareVenueList.FoursquareVenueSortingBase, System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare(object objectA, object objectB)
		{
			if (ValidateType(objectA, objectB))
			{
				int locationA = ((FoursquareVenue)objectA).Distance;
				int locationB = ((FoursquareVenue)objectB).Distance;
				
				return locationA.CompareTo(locationB);
			}
			else
			{
				Debug.LogError("ERROR IN SORTING FoursquareVenues");
				return 0;
			}
		}
	}
	
	protected class SortPkeActivityDescendingHelper : FoursquareVenueList.FoursquareVenueSortingBase, System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare(object objectA, object objectB)
		{	
			if (ValidateType(objectA, objectB))
			{
				int pkeA = ((FoursquareVenue)objectA).PkeActivity;
				int pkeB = ((FoursquareVenue)objectB).PkeActivity;			
				// Arguments are swapped so that higher activity sorts first.
				return pkeB.CompareTo(pkeA);
			}
			else
			{
				Debug.LogError("ERROR IN SORTING FoursquareVenues");
				return 0;
			}
		}
	}
}
