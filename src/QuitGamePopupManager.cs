/*
 * Shows a quit confirmation when the hardware back button is pressed. When the QUIT_GAME event
 * fires it hides the confirmation, shows a vignette and quits the application after quitDelay
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class QuitGamePopupManager : MonoBehaviour {
	[SerializeField] GameObject 	quitConfirmPopup;
	[SerializeField] GameObject 	quitVignete;
	[SerializeField] float			quitDelay = 0.5f;
	
	void Start()
	{
		BRATEVELEventManager.Instance.AddListener(QuitGame, BRATEVELEventDefines.QUIT_GAME);
		SceneManager.Instance.BackButtonPressed += HardBackButtonPressed;
	}
	
	void OnDestroy()
	{
		// Both subscriptions are removed so the event manager and SceneManager keep no callbacks
		// into this destroyed object.
		BRATEVELEventManager.Instance.DetachListener(QuitGame, BRATEVELEventDefines.QUIT_GAME);
		SceneManager.Instance.BackButtonPressed -= HardBackButtonPressed;
	}
	
	void HardBackButtonPressed () {
		quitConfirmPopup.SetActiveRecursively(true);
	}
	
	private bool QuitGame (object obj) {
		quitConfirmPopup.SetActiveRecursively(false);
		quitVignete.SetActiveRecursively(true);
		StartCoroutine(QuitGameWithDelay());
		return false;
	}
	
	IEnumerator QuitGameWithDelay () {
		yield return new WaitForSeconds(quitDelay);
		Application.Quit();
	}
}
