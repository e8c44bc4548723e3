/*
 * Plays a UI click sound and toggles the battle pause menu; Pause lets other code take the same
 * path as a tap.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
    
	PauseMenu pauseMenu;

    protected AudioManager audioManager;

    [SerializeField]
    private string soundClipName = AudioManager.GB_UI_08;
	
    // Use this for initialization
    void Start ()
    {
        // If the tagged object has no AudioManager, this is null and the click plays no sound; the
        // pause menu has no such check.
        audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
        pauseMenu = GameObject.FindGameObjectWithTag(GOTagDefines.PAUSE_MENU_BATTLE).GetComponentInChildren<PauseMenu>();
	}
	
	void OnClick()
    {
        if (audioManager != null) {
            audioManager.PlayAudio(soundClipName);
        }
        // PauseMenu.Pause toggles, so each click alternates between pausing and resuming.
        pauseMenu.Pause();
	}

    public void Pause()
    {
        OnClick();
    }
}
