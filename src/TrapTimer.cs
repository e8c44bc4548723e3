/*
 * Counts down, on this object's label, the seconds left to trap the ghost. The count runs from the
 * trap-motion-started event until TRAP_DONE, which sets the label to 0. Both handlers do nothing
 * while this component is disabled.
 */
using UnityEngine;

public class TrapTimer: BRATEVELBehaviour
{
	private DifficultyStats.TrappingStats trapStats = null;
	
	private UILabel timerLabel = null;
	private float timeSpendTrapping = 0;
	private bool isTrapping = false;

	private PlayerStats playerStats = null;

	public override void Init ()
	{
		timerLabel = GetComponent<UILabel>();
		trapStats = DifficultyManager.Instance.CurrentDifficulty.Trapping;
		
		playerStats = PlayerStats.Instance;
		
		BRATEVELEventManager.Instance.AddListener (TrapPhaseStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
		BRATEVELEventManager.Instance.AddListener (TrapPhaseEnded, BRATEVELEventDefines.TRAP_DONE);
	}
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (TrapPhaseStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
		BRATEVELEventManager.Instance.DetachListener (TrapPhaseEnded, BRATEVELEventDefines.TRAP_DONE);
	}

	void Update ()
	{
		if (isTrapping) {
			timeSpendTrapping += Time.deltaTime;
			// Remaining time is the difficulty's total, minus the player's ghost time offset,
			// minus the time spent, cut toward zero: 30 - 5 - 10.7 = 14.3 shows 14.
			timerLabel.text = ((int)(trapStats.TotalTimeToTrap-playerStats.GhostTimeOffset-timeSpendTrapping)).ToString();
		}
	}
	
	private bool TrapPhaseStarted(object obj)
	{
		if (enabled) {
			isTrapping = true;
			timerLabel.enabled = true;
		}
		return false;
	}
	
	private bool TrapPhaseEnded(object obj)
	{
		if (enabled) {
			isTrapping = false;
			timerLabel.text = "0";
		}

		return false;
	}
}
