/*
 * Toggles the battle pause. It shows or hides every child widget and button collider, freezes or
 * restores Time.timeScale, and queues BATTLE_PAUSED with the new bool state.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private Collider touchDisableCollider;

    private bool gamePaused;
    
    void Start()
    {
        // gamePaused starts false, so this hides the menu at startup.
        SetMenu();
    }
    
    public void Pause()
    {
        gamePaused = !gamePaused;
        SetMenu();
        // A timeScale of 0 also stalls scaled-time waits and tweens elsewhere until resume.
        Time.timeScale = (gamePaused)? 0 : 1;
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BATTLE_PAUSED, gamePaused);
    }
    
    private void SetMenu()
    {
        // GetComponentsInChildren skips inactive children by default, so only widgets on active
        // objects are toggled.
        UIWidget[] widgetList = GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgetList)
        {
            widget.enabled = gamePaused;
        }

        BoxCollider[] buttonCollider = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider collider in buttonCollider)
        {
            collider.enabled = gamePaused;
        }
    }    
}
