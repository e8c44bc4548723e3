/*
 * Shows one upgrade: its title, stats, flavor text, icon, level bar and next-level cost. Init
 * stores the upgrade name and fills the view. The listener added in Start for that upgrade's event
 * reads the level again each time it fires, and OnDestroy removes it.
 */
using UnityEngine;

public class GearCell : MonoBehaviour {
	
	[SerializeField]
	private UILabel titleLabel;
	
	[SerializeField]
	private UILabel statsLabel;
	
	[SerializeField]
	private UILabel flavorLabel;
	
	[SerializeField]
	private UISprite icon;
	
	private int level;
	private int max;
	
	[SerializeField]
	private LevelBar levelBar;
	
	[SerializeField]
	private CostLabel costLabel;
	
	private string upgradeName;
	
	private void Start () {
		
		// The event name includes upgradeName, so Init must have run before Start.
		BRATEVELEventManager.Instance.AddListener(LevelChanged, BRATEVELEventDefines.UPGRADE_TYPE_ + upgradeName);
	}
	
	private void OnDestroy() {
		
		BRATEVELEventManager.Instance.DetachListener(LevelChanged, BRATEVELEventDefines.UPGRADE_TYPE_ + upgradeName);
	}
	
	public bool LevelChanged(object o) {
		
		SetObjectsForLevel();
		
		return false;		
	}

	 
	public void Init(string upgradeName, string iconName) {
		
		this.upgradeName = upgradeName;
		
		max = PlayerStats.Instance.PlayerUpgrades.GetMaxLevelForUpgrade(upgradeName);
		
		// The shown level is one more than the stored upgrade level, so upgrade level 0 appears as
		// bar level 1.
		levelBar.Level = level = PlayerStats.Instance.PlayerUpgrades.GetLevelForUpgrade(upgradeName) + 1;
		
		GetComponentInChildren<UpgradeButton>().UpgradeName = upgradeName;
		
		icon.spriteName = iconName;
		icon.MakePixelPerfect();
		
		SetObjectsForLevel();
	}
	
	private void SetObjectsForLevel() {
		
		level = levelBar.Level = PlayerStats.Instance.PlayerUpgrades.GetLevelForUpgrade(upgradeName) + 1;
		
		int cost;
		// At or past max, the upgrade button is hidden and -1 is passed as the cost; otherwise the
		// cost for level + 1 is shown.
		if(level >= max) {
			UpgradeButton upgradeButton = GetComponentInChildren<UpgradeButton>();
			upgradeButton.gameObject.active = false;
			
			cost = -1;
		} else {
			cost = PlayerStats.Instance.PlayerUpgrades.GetLevelCostForUpgrade(upgradeName, level + 1);
		}
		
		costLabel.CostChanged(cost);
		
		flavorLabel.text = PlayerStats.Instance.PlayerUpgrades.GetFlavorTextForUpgrade(upgradeName);
		titleLabel.text = PlayerStats.Instance.PlayerUpgrades.GetTitleTextForUpgrade(upgradeName).ToUpper();
		statsLabel.text = PlayerStats.Instance.GetStatsTextForUpgrade(upgradeName);
	}
}
