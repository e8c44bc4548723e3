/*
 * Holds each level's armor health and turns the entry after the given level into shop text. That
 * index is capped at the last entry, so level 5 with three entries reads entry 2.
 */
using UnityEngine;

[System.Serializable]
public class ArmorUpgradePath : UpgradePath
{
    [System.Serializable]
    public class ArmorStats
    {
        public int armorHealth = 100;
    }

    public ArmorStats[] armorStats = new ArmorStats[0];

    public override string GetStatsTextForLevel(int level)
    {
        int index = level + 1;

        if (index >= armorStats.Length)
            index = armorStats.Length - 1;

        ArmorStats stats = armorStats[index];

        return "Upgrade health to " + stats.armorHealth + "HP";
    }

}
