/*
 * On the first press-down only, it optionally plays a clip, queues an event, and then sends
 * functionName as a message to the scene manager's object. Later presses do nothing, because
 * changedScenes is never cleared.
 */
using UnityEngine;

/**
 * This button passes its event on to the scene manager, which swaps scenes when pressed.
 */
public class SceneChangeButton : MonoBehaviour {
	
	[SerializeField]
	private string functionName = "";
    [SerializeField]
    private string audioClip = null;
    [SerializeField]
    private string eventSendOnClick = null;

	private bool changedScenes = false;

	private AudioManager audioManager;

    void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
    }

	void OnPress( bool isDown )
	{
		if( isDown && changedScenes == false )
		{
            // A null or empty clip name or event name skips that step.
            if (audioClip != null && audioClip != string.Empty)
            {
                audioManager.PlayAudio(audioClip);
            }
            if (eventSendOnClick != null && eventSendOnClick != string.Empty)
            {
                BRATEVELEventManager.Instance.QueueEvent(eventSendOnClick);
            }
			changedScenes = true;
			SceneManager.Instance.gameObject.SendMessage(functionName);
		}
	}
}
