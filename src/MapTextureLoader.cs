using UnityEngine;


/// <summary>
/// Runs once in the additively loaded loader scene, hands the cached map texture to the map plane,
/// then removes itself.
/// </summary>
public class MapTextureLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
        //cue level unload just in case we have a ton of text and shit that needs unloading
        Resources.UnloadUnusedAssets();
        
        //find the static map
        GameObject staticMapGO = GameObject.FindGameObjectWithTag(GOTagDefines.STATIC_MAP_TAG);
        // When no map is tagged the loader stays alive and does nothing further.
        if(staticMapGO != null)
        {
            StaticMapView smView = staticMapGO.GetComponentInChildren<StaticMapView>();

            //set its texture to draw
            smView.gameObject.GetComponent<Renderer>().material.mainTexture = smView.MapTexture;

            //destroy self
            Destroy(this.gameObject);
        }
	}
	
}
