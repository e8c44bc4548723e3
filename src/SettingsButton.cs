/*
 * Toggles one player game setting: Start loads its stored value, and each click plays a UI sound,
 * flips the value, saves it back and redraws the switch sprite.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour 
{
	[SerializeField]
	private PlayerStats.PlayerGameSettings.SettingsTypeEnum settingType;
	private UISprite sprite;
	private bool on;
	protected AudioManager audioManager;
	
	// Use this for initialization
	void Awake ()
	{
		sprite = GetComponent<UISprite>();
	}
	
	void Start ()
	{
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		
		on = PlayerStats.Instance.GameSettings.Get(settingType);
		// This relies on Awake having already cached sprite, which it does because Awake runs
		// before Start.
		SetButton();
	}
	
	private void OnClick ()
	{	
		audioManager.PlayAudio(AudioManager.GB_UI_08);

		on = !on;
		
		PlayerStats.Instance.GameSettings.Set(settingType, on);
		SetButton();
	}
	
	
	private void SetButton ()
	{
		if(on)
		{
			sprite.spriteName = "gb_settings_switchon";
		}
		else
		{
			sprite.spriteName = "gb_settings_switchoff";
		}
	}
}
