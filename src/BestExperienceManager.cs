/*
 * On iPad only, swaps each listed sprite from its iphone art to its ipad art, turns the one whose
 * new name equals rotatedSpriteName a quarter turn about Z at pixel size, and shows the iPad text.
 * On every device the object then waits for the game-loading fade-out event and destroys itself.
 */
using UnityEngine;

public class BestExperienceManager : MonoBehaviour
{
	[SerializeField]
	private UISprite[] spritesToSwitch = null;
	[SerializeField]
	private UILabel label = null;
	private string rotatedSpriteName = "gb_tutorial_ipaddefault";
	[SerializeField]
	private string iPadCopy = "Turn your iPad in its direction"; 

	private void Start ()
	{
		if (QualitySettingsManager.Instance.IsIPad ()) {
			foreach (UISprite sprite in spritesToSwitch) {
                sprite.spriteName = sprite.spriteName.Replace("iphone", "ipad");
                if (sprite.spriteName == rotatedSpriteName) {
				    sprite.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
					sprite.MakePixelPerfect ();
				}
			}
			label.text = iPadCopy; 
		}
		BRATEVELEventManager.Instance.AddListener (FadeOut, BRATEVELEventDefines.FADE_OUT_GAME_LOADING);
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (FadeOut, BRATEVELEventDefines.FADE_OUT_GAME_LOADING);	
	}
	
	private bool FadeOut (object obj)
	{
		Destroy (gameObject);
		return false;
	}
}
