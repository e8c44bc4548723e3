using UnityEngine;

/// <summary>
/// Click on quit and returns chamber to the main menu and transition to HQ view
/// </summary>
public class QuitToHQButton : MonoBehaviour {
	
	private PauseMenu pauseMenu;
	
	private void Start () {
		pauseMenu = GameObject.FindGameObjectWithTag(GOTagDefines.PAUSE_MENU_BATTLE).GetComponentInChildren<PauseMenu>();
	}
	
	private void OnClick() {
		// Pause is called before the battle objects are destroyed and the scene changes.
		pauseMenu.Pause();
		Destroy(GameObject.FindGameObjectWithTag(GOTagDefines.PAUSE_MENU_BATTLE));
		Destroy(GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG));
		// We are destroying the ghost gameobject here, which may have unwanted side-effects when it gets recycled.
		Destroy(GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG));
		// The map transition starts only after the pause menu, result data and ghost are gone.
		SceneManager.Instance.TransitionToMap(SceneNameDefines.BATTLE_SCENE);
	}	
}
