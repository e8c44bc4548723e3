using UnityEngine;

/// <summary>
/// Controls the tutorial popup
/// </summary>
public class TutorialBox : MonoBehaviour
{
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private UISprite background;
	
	[SerializeField]
	private float yPadding = 20f;

	/// <summary>
	/// Sets the text and resizes the background
	/// </summary>
	public void SetText(string text)
	{
		label.text = text;
		
		// This is the label's displayed height. For example, relativeSize.y 2 at scale.y 30 gives
		// 60, and with yPadding 20 the background becomes 100 high.
		float labelHeight = label.relativeSize.y * label.transform.localScale.y;
		
		Vector3 backgroundScale = background.transform.localScale;
		backgroundScale.y = labelHeight + yPadding * 2;
		background.transform.localScale = backgroundScale;
	}
}
