using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The loading overlay that gets shown while scenes are still being prepared
/// </summary>
public class LoadingOverlay : MonoBehaviour
{	
	[SerializeField]
	private float animationDuration = 0.5f;
	
	// Each widget's own colour, which an open brings back after a close has faded it to clear.
	private Dictionary<UIWidget, Color> colours = new Dictionary<UIWidget, Color>();
	
	private void Awake()
	{
		foreach(UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			colours[w] = w.color;
		}
	}
	
	/// <summary>
	/// Fades in and shows this overlay
	/// </summary>
	public void Open()
	{
		Open(false);
	}

	/// <summary>
	/// Shows the overlay
	/// </summary>
	/// <param name='instant'>
	/// If true, then show the overlay instantly, skipping the fade in.
	/// </param>
	public void Open(bool instant)
	{
		gameObject.SetActiveRecursively(true);
		UIWidget[] children = GetComponentsInChildren<UIWidget>();
		
		foreach(UIWidget w in children)
		{
			if(instant)
			{
				// An instant open puts the widgets' own colours back at once.
				w.color = colours[w];
			}
			else
			{
				Color fadeTo = colours[w];
				w.color = Color.clear;
				
				TweenColor tween = TweenColor.Begin(w.gameObject, animationDuration, fadeTo);
				// Clears the FinishClose callback a previous Close may have left, so a fade-in
				// does not end by deactivating the overlay.
				tween.callWhenFinished = string.Empty;
				tween.eventReceiver = null;
			}
		}
	}
	
	/// <summary>
	/// Closes this overlay.
	/// </summary>
	/// <param name='instant'>
	/// If true, will close instantly without fading out
	/// </param>
	public void Close(bool instant = false)
	{
		if(instant)
		{
			FinishClose();
		}
		else
		{
			UIWidget[] children = GetComponentsInChildren<UIWidget>();
			
			foreach(UIWidget w in children)
			{
				TweenColor tween = TweenColor.Begin(w.gameObject, animationDuration, Color.clear);
				// Every widget's tween calls FinishClose, and each call deactivates the overlay
				// again.
				tween.callWhenFinished = "FinishClose";
				tween.eventReceiver = gameObject;
			}
		}
	}
	
	/// <summary>
	/// Called once closing has finished
	/// </summary>
	private void FinishClose()
	{
		gameObject.SetActiveRecursively(false);
	}
}
