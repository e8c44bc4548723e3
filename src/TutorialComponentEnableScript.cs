/*
 * On start, enables the component when a tutorial phone manager is tagged and enableInTutorial is
 * set, or when both are absent; otherwise it leaves the component unchanged.
 */
using UnityEngine;

public class TutorialComponentEnableScript : MonoBehaviour
{
	[SerializeField]
	private Behaviour componentToEnable = null;
	
	[SerializeField]
	private bool enableInTutorial = true;
		
	private void Start()
	{
		GameObject tutorialPhoneManager = GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_MANAGER);
		
		if( (tutorialPhoneManager != null && enableInTutorial == true) ||
			(tutorialPhoneManager == null && enableInTutorial == false) )
		{
			componentToEnable.enabled = true;
		}
	}
}
