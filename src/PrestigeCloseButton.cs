/*
 * Closing hides this button, queues the level-up-UI-disabled event, destroys the whole prestige
 * root and asks the atlas manager to run UnloadPrestige.
 */
using UnityEngine;

public class PrestigeCloseButton : MonoBehaviour {

	[SerializeField]
	private GameObject rootPrestige;

	private void OnClick ()
	{
		gameObject.SetActiveRecursively (false);
		// Send updates
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
		// Destroy
		Destroy (rootPrestige);
		NGUIAtlasReplacementManager.Call ("UnloadPrestige");
	}
}
