/*
 * Holds each level's overheat tuning for the pack and builds shop text for the level after the
 * given one. The index is capped at the last entry.
 */
using UnityEngine;

[System.Serializable]
public class ProtonPackUpgradePath : UpgradePath 
{
	[System.Serializable]
	public class ProtonPackStats
	{
		public float overheatLimit = 5.0f;
		public float overheatGeneration = 0.5f;
		public float overheatRegen = 0.75f;
		public float overheatRecoveryTime = 0.5f;
	}
	
	public ProtonPackStats[] protonPackStats = new ProtonPackStats[0];
	
	public override string GetStatsTextForLevel(int level)
	{
        int index = level + 1;
        
        if( index >= protonPackStats.Length)
            index = protonPackStats.Length - 1;
        
        ProtonPackStats stats = protonPackStats[index];

        // The overheat limit divided by generation, with the fraction dropped by the int cast; the
        // defaults give 5.0 / 0.5 = 10.
        int overheatLimitInSeconds = (int)( stats.overheatLimit / stats.overheatGeneration );
        return "Overheat limit: " + overheatLimitInSeconds + "sec,  Cooldown time: " + stats.overheatRecoveryTime + "sec" ;
    }
	
}
