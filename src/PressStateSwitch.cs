/*
 * Swaps the attached UISprite's sprite name while pressed, showing pressedName on press-down and
 * defaultName on release.
 */
using UnityEngine;

public class PressStateSwitch : MonoBehaviour 
{
	[SerializeField]
	private string defaultName;
	[SerializeField]
	private string pressedName;
	private UISprite sprite;
	
	// Use this for initialization
	void Awake ()
	{	
		sprite = GetComponent<UISprite>();
	}
	
	
	private void OnPress (bool down)
	{
		if(down)
		{
			sprite.spriteName = pressedName;
		}
		else
		{
			sprite.spriteName = defaultName;
		}
	}
}
