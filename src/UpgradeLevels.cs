/*
 * Keeps the per-upgrade level records from serialized data and answers lookups by upgrade name for
 * the current level, the maximum level, costs and texts. CreateDictionary must run after
 * upgradeLevels is filled and before any query, because every lookup goes through the dictionary
 * it builds. A missing name logs an error and returns -1, false or an empty string. Levels are
 * stored starting at 1, and the cost table starts at level 2.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpgradeLevels
{
    [System.Serializable]
    public class UpgradeLevelStruct
    {
        public string upgradeName = string.Empty;
        public string title = string.Empty;
        public string description = string.Empty;

        public int currentLevel = 0;
        public int maxLevel = 0;
        public int[] levelCosts;
    }

    public UpgradeLevelStruct[] upgradeLevels;
    private Dictionary<string, UpgradeLevelStruct> upgradeDictionary = new Dictionary<string, UpgradeLevelStruct>();

    /// <summary>
    /// When two entries share a name, the later one overwrites the earlier one in the dictionary.
    /// </summary>
    public void CreateDictionary()
    {
        for (int i = 0; i < upgradeLevels.Length; i++)
        {
            upgradeDictionary[upgradeLevels[i].upgradeName] = upgradeLevels[i];
        }
    }

    public bool CheckDictionaryForUpgrade(string upgrade)
    {
        if (!upgradeDictionary.ContainsKey(upgrade))
        {
            Debug.LogError("Upgrade: " + upgrade + " does not exist.");
            return false;
        }
        return true;
    }

    public int GetLevelForUpgrade(string upgrade)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return -1;
        }

        // Converts the stored level, which starts at 1, to a value starting at 0; for example, a
        // stored 3 returns 2, and a stored 0 returns -1, the same as a missing upgrade.
        return upgradeDictionary[upgrade].currentLevel - 1;
    }

    public int GetMaxLevelForUpgrade(string upgrade)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return -1;
        }

        return upgradeDictionary[upgrade].maxLevel;
    }

    public int GetLevelCostForUpgrade(string upgrade, int level)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return -1;
        }

        // Only levels 2 through maxLevel have a cost; level 1 is never bought.
        if (level > upgradeDictionary[upgrade].maxLevel || level <= 1)
        {
            Debug.LogError("The level: " + level + " is invalid for upgrade: " + upgrade + ".");
            return -1;
        }

        // We always increase the level by 1 before we buy it so the cost starts at index 0 for level 2
        // Example = Upgrade 4 to 5. We start trying to buy 5 so our index is 5 - 2 = 3
        return upgradeDictionary[upgrade].levelCosts[level - 2];
    }

    public string GetFlavorTextForUpgrade(string upgrade)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return string.Empty;
        }

        return upgradeDictionary[upgrade].description;
    }

    public string GetTitleTextForUpgrade(string upgrade)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return string.Empty;
        }

        return upgradeDictionary[upgrade].title;
    }

    public bool SetLevelForUpgrade(string upgrade, int level)
    {
        if (!CheckDictionaryForUpgrade(upgrade))
        {
            return false;
        }

        UpgradeLevelStruct upgradeLevel = upgradeDictionary[upgrade];

        // The accepted range is 1 through maxLevel; for example, with a maximum of 5, both 0 and 6
        // are rejected.
        if (level > upgradeLevel.maxLevel || level <= 0)
        {
            Debug.LogError("The level: " + level + " is invalid for upgrade: " + upgrade + ".");
            return false;
        }

        upgradeLevel.currentLevel = level;
        // UpgradeLevelStruct is a class, so this writes back the same object that upgradeLevels
        // also holds, and IsFullyUpgraded sees the change.
        upgradeDictionary[upgrade] = upgradeLevel;
        return true;
    }

    public bool IsFullyUpgraded()
    {
        foreach (UpgradeLevelStruct upgradeLevel in upgradeLevels)
        {
            // Compares every array entry, so an entry with a duplicate name that the dictionary
            // dropped still has to reach its maximum.
            if (upgradeLevel.currentLevel != upgradeLevel.maxLevel)
            {
                return false;
            }
        }

        return true;
    }
}
