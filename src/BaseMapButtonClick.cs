/*
 * Base for map buttons: at Start it finds the root map scene object by tag and caches the
 * StaticMapView beneath it for the subclasses' click handlers.
 */
using UnityEngine;

public abstract class BaseMapButtonClick : MonoBehaviour
{
		private StaticMapView mapView = null;
		protected StaticMapView MapView { get { return mapView; } }

		// Use this for initialization
		void Start ()
		{
				mapView = GameObject.FindGameObjectWithTag (GOTagDefines.ROOT_MAP_SCENE).GetComponentInChildren<StaticMapView> ();
		}
}
