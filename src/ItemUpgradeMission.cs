/*
 * Adds one progress step each time every configured upgrade requirement is met by the player's
 * current upgrade levels. Setup subscribes to upgrade purchases and also evaluates once
 * immediately, so requirements met before the mission started can count. Each purchase event
 * re-evaluates all requirements and then checks completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemUpgradeMission : Mission
{
    [Serializable]
    private class ItemUpgradeDetails
    {
        /// <summary>
        /// An empty name lets any single upgrade at the required level satisfy this entry.
        /// </summary>
        public string upgradeName = string.Empty;
        public int upgradeLevel = 1;
    }

    [SerializeField]
    private ItemUpgradeDetails[] upgrades;

    public override void Setup()
    {
        BRATEVELEventManager.Instance.AddListener(UpgradePurchased, BRATEVELEventDefines.UPGRADE_PURCHASED);
        UpgradePurchased(null);
    }

    public override void Cleanup()
    {
        BRATEVELEventManager.Instance.DetachListener(UpgradePurchased, BRATEVELEventDefines.UPGRADE_PURCHASED);
    }

    private void ItemsUpgraded()
    {
        UpgradeLevels upgradeLevels = PlayerStats.Instance.PlayerUpgrades;
        int upgradesAchieved = 0;


        // Indexes the player's upgrades by name; a later duplicate name overwrites an earlier one.
        Dictionary<string, UpgradeLevels.UpgradeLevelStruct> checkDictionary = new Dictionary<string, UpgradeLevels.UpgradeLevelStruct>();
        foreach(UpgradeLevels.UpgradeLevelStruct upgrade in upgradeLevels.upgradeLevels)
        {
            checkDictionary[upgrade.upgradeName] = upgrade;
        }

        foreach(ItemUpgradeDetails requirement in upgrades)
        {
            if(string.IsNullOrEmpty( requirement.upgradeName ))
            {
                // Example: a requirement with no name and level 3 passes if any upgrade is at
                // level 3 or higher. The break stops it counting more than once.
                foreach(UpgradeLevels.UpgradeLevelStruct upgrade in upgradeLevels.upgradeLevels)
                {
                    if(upgrade.currentLevel >= requirement.upgradeLevel)
                    {
                        ++upgradesAchieved;
                        break;
                    }
                }
            }
            else if(checkDictionary.ContainsKey(requirement.upgradeName))
            {
                int upgradeLevel = checkDictionary[requirement.upgradeName].currentLevel;
                if(upgradeLevel >= requirement.upgradeLevel)
                {
                    upgradesAchieved++;
                }
            }
            else
            {
                // An unknown name counts as unmet, so the full set cannot be satisfied while that
                // entry remains.
                Debug.LogError(requirement.upgradeName + " is not a valid upgrade!");
            }
        }
        // Each evaluation in which all requirements hold adds one, including later purchases after
        // they were first met. An empty upgrades array always passes.
        if(upgradesAchieved == upgrades.Length)
        {
            CurrentProgress++;
        }
    }

    private bool UpgradePurchased(object obj)
    {
        ItemsUpgraded();
        VerifyComplete();
        return false;
    }
}
