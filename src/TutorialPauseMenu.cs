/*
 * Each Pause call toggles the paused flag, shows or hides the panel and queues that state.
 * Clicking the panel runs the stored resume callback and toggles back.
 */
using UnityEngine;

//Specialized PauseMenu for tutorial
public class TutorialPauseMenu : MonoBehaviour 
{
	[SerializeField]
	private Collider touchDisableCollider = null;
	
	private bool gamePaused = false;
	
	private UnPauseDelegate unPauseDelegate = null;
    
	public void Pause(UnPauseDelegate del)
	{
		gamePaused = !gamePaused;
		gameObject.SetActiveRecursively(gamePaused);

		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BATTLE_PAUSED, gamePaused);
	
		if(del != null)
		{
			unPauseDelegate = del;
		}
	}
	
	private void OnClick()
	{
		unPauseDelegate();
		Pause(null);
	}
}
