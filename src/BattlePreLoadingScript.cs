using UnityEngine;
using System.Collections;

/// <summary>
/// Interim scene that frees memory before entering battle.
/// </summary>
public class BattlePreLoadingScript : MonoBehaviour
{
	// Use this for initialization
	private IEnumerator Start ()
	{
		// Waits one frame so the previous scene has been released before unloading.
		yield return 0;

		// Load next scene AFTER unloading assets
		yield return Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		SceneManager.Instance.TransitionToBattle ();
	}

}
