/*
 * Mirrors the snap panel's middle item: on each snap response it copies that item's sprite name
 * onto its own child sprite, then resizes and rescales it.
 */
using UnityEngine;

public class ImageChanger : MonoBehaviour 
{
	[SerializeField]
	private SnapPanel snapPanel;
	[SerializeField]
	private Vector3 scale = new Vector3 (1.3f,1.3f,1.3f);
	
	private void Awake()
	{
		//change image with the snap panel
		snapPanel.responders += Change;
	}
	
	private void OnDestroy()
	{
		// Unsubscribes so the panel stops calling into a destroyed object.
		snapPanel.responders -= Change;
	}
	
	void Change (int offset)
	{
		GameObject go = snapPanel.MiddleItem;
		UISprite sprite = gameObject.GetComponentInChildren<UISprite>();
		
		sprite.spriteName = go.GetComponentInChildren<UISprite>().spriteName;
		sprite.MakePixelPerfect();
		gameObject.transform.localScale = scale;
	}
}
