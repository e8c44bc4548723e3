/*
 * Counts a qualifying bust only if the player's current health, as a percentage of maximum health,
 * is at least healthPercentValue.
 */
using UnityEngine;

public class BustNGhostsWithHealthMission : BustNGhostsMission
{
	private CommonStats playerHealthStats;
	
	public override void Setup()
	{
		base.Setup();

		// Looked up once, from the object tagged as the player. GhostBusted reads these stats on
		// every qualifying win.
		playerHealthStats = GameObject.FindGameObjectWithTag(GOTagDefines.PLAYER_TAG).GetComponent<CommonStats>();
	}

	[SerializeField]
	private float healthPercentValue;

	protected override void GhostBusted( BattleResultData battleResultData )
	{
		float healthPercent = (playerHealthStats.Health/playerHealthStats.MaxHealth)*100;
		if (healthPercent >= healthPercentValue)
		{
			CurrentProgress++;
		}
	}
}
