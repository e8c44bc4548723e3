using UnityEngine;

/// <summary>
/// Tutororial manager for the map scene
/// </summary>
public class MapTutorialManager : MonoBehaviour
{
	[SerializeField]
	private GameObject popup;
	
	private bool opened = false;
	
	[SerializeField]
	private float scaleDuration = 0.5f;
	[SerializeField]
	private float fadeDuration = 0.3f;

	/// <summary>
	/// Opens the tutorial if its the first time the player has opened the map scene
	/// and the map markers have been loaded.
	/// </summary>
	private void Start()
	{
		if(PlayerStats.Instance.TutorialMode)
		{
			// The flag is cleared and saved straight away, so this tutorial shows only once, even
			// if the scene is left before it closes.
			PlayerStats.Instance.TutorialMode = false;
			PlayerStats.Instance.Save();
			
			popup.SetActiveRecursively(true);
			BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(Open), BRATEVELEventDefines.MAP_MARKERS_LOADED);
			// The popup stays at zero scale until the map markers have loaded.
			popup.transform.localScale = Vector3.zero;
		}
		else
		{
			Destroy(popup);
		}
	}
	
	/// <summary>
	/// Opens the tutorial
	/// </summary>
	private bool Open(object o)
	{
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.WAVE_INFO_SHOWN);
		// The listener is removed on its first call, so later marker loads do not reopen the
		// popup.
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(Open), BRATEVELEventDefines.MAP_MARKERS_LOADED);
		
		TweenScale tween = TweenScale.Begin(popup, scaleDuration, Vector3.one);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "AfterOpen";
		
		return false;
	}

	/// <summary>
	/// Called after the tutorial has finished opening.  Allows the tutorial to be closed after this
	/// </summary>
	private void AfterOpen()
	{
		opened = true;
	}
	
	/// <summary>
	/// Closes the tutorial.
	/// </summary>
	private void CloseMapTutorial()
	{
		//prevent calling twice
		if(opened)
		{
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.WAVE_INFO_OK);
			opened = false;
			UITweener tween = null;
			foreach(UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				tween = TweenColor.Begin(w.gameObject, fadeDuration, Color.clear);
				tween.eventReceiver = null;
				tween.callWhenFinished = string.Empty;
			}
			
			// The last widget's tween carries AfterClose, which destroys this whole object.
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "AfterClose";
		}
	}

	/// <summary>
	/// Destroys the tutorial
	/// </summary>
	private void AfterClose()
	{
		Destroy(gameObject);
	}
}
