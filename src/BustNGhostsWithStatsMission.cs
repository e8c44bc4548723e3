/*
 * Counts a qualifying bust only if one chosen battle statistic meets statValue: accuracy must be
 * at least statValue, and time taken at most statValue.
 */
using System;
using UnityEngine;

public class BustNGhostsWithStatsMission : BustNGhostsMission
{
	[Serializable]
	enum StatsTypeEnum{ACCURACY,TIME};

	[SerializeField]
	private StatsTypeEnum statsType;
	[SerializeField]
	private float statValue;

	protected override void GhostBusted( BattleResultData battleResultData )
	{
		if (statsType == StatsTypeEnum.ACCURACY)
		{
			// The stored value is turned into text and then parsed, so a non-numeric entry makes
			// float.Parse throw.
			float accuracy = float.Parse((battleResultData.GetValueWithKey( BattleResultData.ACCURACY )).ToString());
			if (accuracy >= statValue)
			{
				CurrentProgress++;
			}
		}
		else if (statsType == StatsTypeEnum.TIME)
		{
			float timeTaken = float.Parse((battleResultData.GetValueWithKey( BattleResultData.TIME_TAKEN_SECONDS )).ToString());
			if (timeTaken <= statValue)
			{
				CurrentProgress++;
			}
		}
	}
}
