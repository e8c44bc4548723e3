using UnityEngine;

/// <summary>
/// Each class fills the inherited label with one statistic in SetStat. Counts come from
/// PlayerStats, or from MissionController for completed calls. Accuracy gets a percent sign, times
/// go through the inherited TimeFormat and currency gets a " PC" suffix.
/// </summary>
public class AverageAccuracyScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.AverageAccuracy.ToString()+"%";
	}
}

public class BestAccuracyScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.BestAccuracy.ToString()+"%";
	}
}

public class CallsCompletedScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = MissionController.Instance.CompletedMissions.ToString();
	}
}

public class GhostsCapturedScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.GhostsCaptured.ToString();
	}
}

public class GhostsEscapedScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.GhostsEscaped.ToString();
	}
}

public class GhostsFoughtScript : TrackStatsScript{
	
	public override void SetStat()
	{
		label.text = PlayerStats.Instance.GhostsFought.ToString();
	}
}

public class QuickestBattleScript : TrackStatsScript{
	
	public override void SetStat()
	{
		// The same TimeFormat from the base class formats time in game below, so both times look
		// alike.
		label.text = TimeFormat(PlayerStats.Instance.QuickestBattle);
	}
}

public class TimeInGameScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = TimeFormat(PlayerStats.Instance.TimeSpentInGame);
	}
}

public class TotalCurrencyScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.TotalCurrencyEarned + " PC";
	}
}

public class UtilitiesDeployedScript : TrackStatsScript{

	public override void SetStat()
	{
		label.text = PlayerStats.Instance.UtilitiesDeployed.ToString();
	}
}
