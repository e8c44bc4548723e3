/*
 * Shows the tap-to-close label and enables the collider after delay seconds, so clicks count only
 * from then on. A click hides this object, destroys the wave-complete root and unloads the locker
 * atlas.
 */
using UnityEngine;
using System.Collections;

public class GhostWaveCompleteCloseButton : MonoBehaviour {

	[SerializeField] private GameObject rootWaveComplete;
	[SerializeField] private UILabel tapToCloseLabel;
	[SerializeField] private Collider myCollider;
	[SerializeField] private float delay = 1.5f;

	private IEnumerator Start ()
	{
		yield return new WaitForSeconds(delay);
		tapToCloseLabel.enabled = true;
		myCollider.enabled = true;
	}


	void OnClick ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(rootWaveComplete);

		// Unload the locker atlas
		NGUIAtlasReplacementManager.Call("UnloadLocker");
	}

}
