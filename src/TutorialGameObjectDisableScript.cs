using UnityEngine;
using System.Collections;

//Game Object Disabler needed to prevent tutorial children widgets from appearing at the start of the battle

public class TutorialGameObjectDisableScript : MonoBehaviour
{
	private IEnumerator Start()
	{
		//We need to wait a frame, otherwise the game object will try to look for its parent, which will be null
		yield return 0;
		if(GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_MANAGER) != null)
		{
			// Deactivates this object and all of its children. Outside the tutorial nothing
			// changes.
			gameObject.SetActiveRecursively(false);
		}
	}
}
