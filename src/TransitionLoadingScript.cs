/*
 * Loading step between scenes: it waits a frame, unloads unused assets and collects garbage, then
 * moves on to the next scene.
 */
using UnityEngine;
using System.Collections;

public class TransitionLoadingScript : MonoBehaviour
{
	// Use this for initialization
	private IEnumerator Start ()
	{
		yield return 0;

		// Load next scene AFTER unloading assets
		yield return Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		yield return 0;

		SceneManager.Instance.TransitionToNextScene ();
	}
		
		public static void ListLoadedTextures ()
		{
				string strList = string.Empty;
				Object[] oList = Resources.FindObjectsOfTypeAll (typeof(Texture));
				for (int i = 0; i < oList.Length; i++) {
						// Lists only textures whose name contains Atlas, numbered by their index
						// in the full array.
						if (oList [i].name == string.Empty || !oList [i].name.Contains ("Atlas")) {
								continue;
						}
						strList += i.ToString () + ". " + oList [i].name + "\n";
				}
				Debug.Log (strList);
		}
}
