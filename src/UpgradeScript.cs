/*
 * Fades the object's colour in over one second, waits, then fades it back out.
 */
using UnityEngine;
using System.Collections;

public class UpgradeScript : MonoBehaviour {
	
	Color		beginColor = new Color(255, 255, 255, 0);
	Color		endColor = new Color(255, 255, 255, 1);
	float		fadeDuration = 1;
	float		waitDuration = 4;
	
	/// <summary>
	/// The wait starts when the fade-in starts, so the fade-out begins 4 seconds after Start, 3
	/// seconds after the fade-in ends.
	/// </summary>
	IEnumerator Start ()
	{
		TweenColor.Begin (gameObject, fadeDuration, endColor);
		yield return new WaitForSeconds(waitDuration);
		
		TweenColor.Begin (gameObject, fadeDuration, beginColor);
	}
}
