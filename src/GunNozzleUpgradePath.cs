/*
 * Holds each level's wand beam damage and describes the next level's damage. For example, level 2
 * reads entry 3, or the last entry if there are fewer than four.
 */
using UnityEngine;

[System.Serializable]
public class GunNozzleUpgradePath : UpgradePath 
{
	[System.Serializable]
	public class GunNozzleStats
	{
		public float beamDamage = 35.0f;
	}
	
	public GunNozzleStats[] gunStats = new GunNozzleStats[0];
	
	public override string GetStatsTextForLevel(int level)
	{
        int index = level + 1;
        
        if( index >= gunStats.Length)
            index = gunStats.Length - 1;
        
        GunNozzleStats stats = gunStats[index];
        
        return "Upgrade wand damage to " + stats.beamDamage + " HP/sec";
    }
	
}
