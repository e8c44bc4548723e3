/*
 * Holds each level's trap tuning for the upgrade path and describes the suck speed factor of the
 * level after the given one, with the index capped at the last entry.
 */
using UnityEngine;

[System.Serializable]
public class TrapUpgradePath : UpgradePath 
{
	public TrapStats[] trapStats = new TrapStats[0];
	
	[System.Serializable]
	public class TrapStats
	{
		public float ghostMovementOffset;
		public float ghostTimeOffset;
		public float accelMovementSpeed;

        /// <summary>
        /// Serialized despite being private so that the Inspector can set it per level, while code
        /// goes through SuckSpeedFactor.
        /// </summary>
        [SerializeField]
        private float suckSpeedFactor = 1.0f;
        public float SuckSpeedFactor
        {
            get
            {
                return suckSpeedFactor;
            }
            set
            {
                suckSpeedFactor = value;
            }
        }
	}

    public override string GetStatsTextForLevel(int level)
    {
        int index = level + 1;

        if (index >= trapStats.Length)
            index = trapStats.Length - 1;

        TrapStats stats = trapStats[index];

        return "Reduce ghost trapping by " + stats.SuckSpeedFactor + " times";
    }
}
