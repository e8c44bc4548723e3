/*
 * Fills its tiles with ghost names, either one name per tile in order or a single name for the
 * first tile alone.
 */
using UnityEngine;

public class GalleryCell : MonoBehaviour {
		
	[SerializeField]
	private GalleryTile[] tiles = new GalleryTile[3];
	
	
	public void Init(ScrollView sv, string[] names, GalleryManager parent) {
		
		int i = 0;
		
		foreach(GalleryTile tile in tiles) {
			// names needs at least one entry per tile.
			tile.Init(sv, names[i++], parent);
		}
	}
	
	public void Init(ScrollView sv, string ghostName, GalleryManager parent) {
		
		tiles[0].Init(sv, ghostName, parent);
	}
}
