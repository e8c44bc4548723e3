using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the upgrade purchase popup and the insufficient-funds pane, reached through a static
/// instance set in Awake. Open picks a pane by affordability and fades its widgets in; on the
/// confirmation pane the fade chains to StampDown, which drops the stamp, fires particles and
/// sound, then closes after a delay. Close fades the active pane out, and FinishClose disables its
/// colliders and, if upgradeName is still set, applies the upgrade and queues its event. Clearing
/// upgradeName on the funds path is what keeps a purchase from happening.
/// </summary>
public class UpgradeOverlay : MonoBehaviour {
	
	[SerializeField]
	private GameObject stamp;
	
	[SerializeField]
	private UISprite numberSprite;
	
	[SerializeField]
	private UISprite upgradeImageSprite;
	
	[SerializeField]
	private GameObject fundsPane;
	
	[SerializeField]
	private GameObject singleButton;
	
	[SerializeField]
	private GameObject doubleButton;
	
	[SerializeField]
	private UILabel fundsTopLabel;
	
	[SerializeField]
	private UILabel fundsBottomLabel;
	
	[SerializeField]
	private UILabel upgradeTitleLabel;
	
	[SerializeField]
	private GameObject effects;
	
	[SerializeField]
	private string numberSpriteName = "gb_equip_level";
	
	[SerializeField]
	private float fadeInDuration = 0.4f;
	
	[SerializeField]
	private float stampFadeDuration = 0.2f;
	
	[SerializeField]
	private float stampScaleDuration = 0.8f;
	
	[SerializeField]
	private float closingDelay = 1;
	
	private Vector3 largeStampScale = new Vector3(3.0f, 3.0f, 1.0f);
	
	private GameObject activePane = null;
	
	private AudioManager audioManager;
	
	public string upgradeName = string.Empty;
	
	private static UpgradeOverlay instance;
	
	private Dictionary<string, string> imageNameDict = new Dictionary<string, string>();
	
	public static UpgradeOverlay Instance {
		get { return instance; }
	}
	
	private void Awake () {
		
		instance = this;
		
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		
		transform.localPosition = new Vector3(0, 0, -9);
		fundsPane.transform.localPosition = new Vector3(0, 0, -9);
		
		// Closing both panes instantly sets their widgets' alpha to zero and disables their
		// colliders; upgradeName is still empty, so no upgrade is applied.
		Close(gameObject, true);
		Close(fundsPane, true);
		
		// Keys match the names used by GearPane; Open indexes this with upgradeName, so any other
		// name would throw.
		imageNameDict["Proton Pack"] = "gb_equip_gear_protonpackimg";
		imageNameDict["Trap"] = "gb_equip_gear_ghosttrapimg";
		imageNameDict["Armor"] = "gb_equip_gear_flightsuitimg";
		imageNameDict["Gun Nozzle"] = "gb_equip_gear_neutronawandimg";
	}
	
	public void Close() {
		Close(false);
	}
	
	public void Close(GameObject go, bool instant) {
		// The given object replaces activePane, so it becomes the pane that gets closed.
		activePane = go;
		Close(instant);
	}
	
	public void Close(bool instant) {
		
		if(activePane != null) {
		
			CallOnClick button = activePane.GetComponentInChildren<CallOnClick>();
			if(button) {
				// Disabling the CallOnClick button's collider first blocks a second click during
				// the fade.
				button.gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			
			UIWidget[] objects = activePane.GetComponentsInChildren<UIWidget>();
			
			foreach(UIWidget w in objects) {
				Color c = w.color;
				c.a = 0;
				if(instant) {
					w.color = c;
				} else {
					// Each widget's tween calls FinishClose, so it runs once per widget. After the
					// first call, activePane is null and upgradeName is empty, so later calls only
					// clear the stamp again.
					TweenColor temp = TweenColor.Begin(w.gameObject, fadeInDuration, c);
					temp.callWhenFinished = "FinishClose";
					temp.eventReceiver = gameObject;
				}
			}
			
			if(instant) {
				FinishClose();
			}
		}
	}
	
	public void Open() {
		
		// An empty upgradeName makes Open do nothing.
		if(upgradeName.Length > 0) {
			
			bool canAfford = PlayerStats.Instance.CanAffordUpgrade(upgradeName);
			if(canAfford) {
				
				activePane = gameObject;
				
				// The number shown is the level being bought: one is added for display and one
				// more for the next level, so stored level 1 shows sprite gb_equip_level3.
				int level = PlayerStats.Instance.PlayerUpgrades.GetLevelForUpgrade(upgradeName) + 2;
				numberSprite.spriteName = numberSpriteName + level;
			
				upgradeImageSprite.spriteName = imageNameDict[upgradeName];
				upgradeImageSprite.MakePixelPerfect();
				
				upgradeTitleLabel.text = PlayerStats.Instance.PlayerUpgrades.GetTitleTextForUpgrade(upgradeName).ToUpper();
				
			} else {
				
				// Cleared here so that closing the funds pane never applies an upgrade.
				upgradeName = string.Empty;
				
				activePane = fundsPane;
				
				singleButton.SetActiveRecursively(false);
				doubleButton.SetActiveRecursively(true);
				
				fundsTopLabel.text = "INSUFFICIENT FUNDS";
				fundsBottomLabel.text = "Visit the bank to get more cash";
			}
			
			FadeInActivePane();
		}
	}
	
	/// <summary>
	/// bankTab chooses between the single and double button sets; the text is the same either way.
	/// </summary>
	public void OpenLowBucks(bool bankTab) {
		
		activePane = fundsPane;
		
		upgradeName = string.Empty;
		
		if(bankTab) {
			singleButton.SetActiveRecursively(true);
			doubleButton.SetActiveRecursively(false);
			
			fundsTopLabel.text = "INSUFFICIENT FUNDS";
			fundsBottomLabel.text = "Visit the Bank to Purchase More Buster Bucks";
		} else {
			singleButton.SetActiveRecursively(false);
			doubleButton.SetActiveRecursively(true);
			
			fundsTopLabel.text = "INSUFFICIENT FUNDS";
			fundsBottomLabel.text = "Visit the Bank to Purchase More Buster Bucks";
		}
		
		FadeInActivePane();
	}
	
	private void FadeInActivePane() {
		
		SwitchCollidersRecursive(activePane, true);
		
			
			
			UIWidget[] objects = activePane.GetComponentsInChildren<UIWidget>();
			bool stampChained = false;
			
			foreach(UIWidget w in objects) {

				// Stamp children are skipped so the stamp stays hidden until StampDown fades it
				// in.
				if(w.transform.parent != stamp.transform) {
					Color c = w.color;
					c.a = Color.white.a;
					TweenColor temp = TweenColor.Begin(w.gameObject, fadeInDuration, c);
					// Only the confirmation pane chains on to StampDown, through its first widget's
					// tween alone, so the stamp comes down once.
					if(activePane == gameObject && !stampChained) {
						temp.eventReceiver = gameObject;
						temp.callWhenFinished = "StampDown";
						stampChained = true;
					} else {
						temp.eventReceiver = null;
						temp.callWhenFinished = string.Empty;
					}
				}
			}
	}
	
	private void FinishClose() {
		
		UISprite s = stamp.GetComponentInChildren<UISprite>();
		if(s) {
			s.color = Color.clear;
		}
		
		if(activePane) {
			SwitchCollidersRecursive(activePane, false);
			activePane = null;
		}
		
		if(upgradeName.Length > 0) {
			
			PlayerStats.Instance.UpgradeItem(upgradeName);
			
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.UPGRADE_TYPE_ + upgradeName);
			
			upgradeName = string.Empty;
		}
	}
	
	private void StampDown() {
		
		// The stamp starts at three times its size and shrinks to normal over stampScaleDuration.
		stamp.transform.localScale = largeStampScale;
		
		foreach(UISprite s in stamp.GetComponentsInChildren<UISprite>()) {
			TweenColor temp = TweenColor.Begin(s.gameObject, stampFadeDuration, Color.white);
			temp.callWhenFinished = string.Empty;
			temp.eventReceiver = null;
		}
		
		
		TweenScale tween = TweenScale.Begin(stamp, stampScaleDuration, Vector3.one);
		tween.steeperCurves = true;
		tween.method = UITweener.Method.EaseIn;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "CloseOnDelay";
		
		StartCoroutine(TriggerParticles());
	}
	
	private void CloseOnDelay() {
		
		StartCoroutine(DelayThenClose());
	}
	
	private IEnumerator DelayThenClose() {
		
		yield return new WaitForSeconds(closingDelay);
		
		Close();
	}
	
	private IEnumerator TriggerParticles() {
		
		// Particles start 0.2 seconds before the stamp's scale tween ends, so the default 0.8
		// gives 0.6 seconds.
		yield return new WaitForSeconds(stampScaleDuration - 0.2f);
		
		effects.SetActiveRecursively(true);
		ParticleSystem[] systems = effects.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in systems) {
			particle.Play();
		}
		
		audioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_SLOW);
	}
	
	private void SwitchCollidersRecursive(GameObject go, bool on) {
		
		BoxCollider[] colliders = go.GetComponentsInChildren<BoxCollider>();
		
		foreach(BoxCollider c in colliders) {
			c.enabled = on;
		}
	}
}
