using UnityEngine;

//Component Disabler needed to prevent calls to functions of a disabled script.

public class TutorialComponentDisableScript : MonoBehaviour
{
	[SerializeField]
	private Behaviour componentToDisable = null;
	
	private void Start()
	{
		// A tagged tutorial phone manager marks a tutorial scene. Outside one, the component is
		// left as it is.
		if(GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_MANAGER) != null)
		{
			componentToDisable.enabled = false;
		}
	}
}
