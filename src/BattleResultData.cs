/*
 * Records a battle's outcome and duration as keyed string values in the inherited stats store,
 * driven by event-manager events. Start subscribes to ghost-defeated, trap-done and player-death
 * and stamps the start time, and OnDestroy detaches all three. A defeated ghost counts as a
 * successful trap. A failed trap or player death writes a loss with zero petty cash. Every outcome
 * writes the elapsed time and queues a battle-results-updated event that carries this object.
 */
using UnityEngine;

public class BattleResultData : GenericDisplayStats
{
	/// <summary>
	/// Keys for the inherited SetValueWithKey store; of these, this class writes only the outcome,
	/// petty cash and the two time keys.
	/// </summary>
	public static readonly string GHOST_NAME = "Ghost Name";
	public static readonly string GHOST_CLASS = "Ghost Class";
	public static readonly string PETTY_CASH = "Petty Cash";
	public static readonly string TIME_TAKEN = "Time Taken";
	public static readonly string TIME_TAKEN_SECONDS = "Time Taken Seconds";
	public static readonly string ACCURACY = "ACCURACY";
	public static readonly string BATTLE_OUTCOME = "Battle Outcome";
	public static readonly string BATTLE_CATEGORY_LOCATION = "Battle Category Location";
	public static readonly string BATTLE_CATEGORY_LOCATION_ID = "Battle Category Location Id";
	public static readonly string PHOTOS_TAKEN = "Photos Taken";
	public static readonly string DID_OVERHEAT = "Did Overheat";
	public static readonly string IS_GO_TO_LOCATION = "Is Go To Location Challenge";
	public static readonly string TIME_SPEND_IN_DANGER_ZONE = "Time Spend In Danger Zone";
	public static readonly string GHOST_DIFFICULTY_LEVEL = "Ghost Difficulty Level";
	public static readonly string OVERHEAT_COUNT = "Overheat Count";
	public static readonly string WAVE_MARKER_INDEX = "WaveMarkerIndex";
	
	private float battleStartTime;
	/// <summary>
	/// Seconds since Start while the battle runs.
	/// </summary>
	public float TimeElapsed
	{
		get {
			float currentTime = Time.timeSinceLevelLoad;
			return currentTime - battleStartTime;
		}
	}
	
	protected override void Start()
	{
		base.Start();
		BRATEVELEventManager.Instance.AddListener( GhostDefeated, BRATEVELEventDefines.GHOST_DEFEATED);	
		BRATEVELEventManager.Instance.AddListener( TrapDone, BRATEVELEventDefines.TRAP_DONE);
		BRATEVELEventManager.Instance.AddListener( TrapFailed, BRATEVELEventDefines.PLAYER_DEATH);
		// Records the level time at start; UpdateTime measures the battle length from it.
		battleStartTime = Time.timeSinceLevelLoad;
	}
	
	void OnDestroy(){
		BRATEVELEventManager.Instance.DetachListener( GhostDefeated, BRATEVELEventDefines.GHOST_DEFEATED);	
		BRATEVELEventManager.Instance.DetachListener( TrapDone, BRATEVELEventDefines.TRAP_DONE);	
		BRATEVELEventManager.Instance.DetachListener( TrapFailed, BRATEVELEventDefines.PLAYER_DEATH);	
	}
	
	bool TrapFailed( object trapFailed ){
		SetValueWithKey(BATTLE_OUTCOME, "false");
		// A loss overwrites any petty cash already stored with zero.
		SetValueWithKey(PETTY_CASH, "0" );
		UpdateTime();
		SendBattleResultsUpdated();
		return false;
	}
	
	bool TrapDone( object trapSucceeded ){
		// The payload must be a boxed bool; GhostDefeated passes true, and a payload of any other
		// type throws on this cast.
		bool didTrapSucceeded = (bool)trapSucceeded;		
		if (didTrapSucceeded){
			SetValueWithKey(BATTLE_OUTCOME, "true");
			UpdateTime();
		} else {
			// A failed trap records a loss through TrapFailed, which sends the update itself.
			return TrapFailed( null );
		}
		SendBattleResultsUpdated();
		return false;
	}	
	

	bool GhostDefeated( object obj ){
		// A defeated ghost takes the same path as a successful trap, so the outcome, time and
		// update event come from TrapDone.
		TrapDone( true );
		return false;
	}
	
	void SendBattleResultsUpdated(){
		// Passes this object as the payload, so listeners can read the values just stored.
		BRATEVELEventManager.Instance.QueueEvent( BRATEVELEventDefines.BATTLE_RESULTS_UPDATED, this );
	}
	
	void UpdateTime(){
		float currentTime = Time.timeSinceLevelLoad;
		// The start time is kept, so a later call (a win after a failed trap) still measures from it.
		float timeTaken = currentTime - battleStartTime;
		
		// Only whole seconds are used: 125.7 s truncates to 125, giving 2 minutes and 5 seconds,
		// stored as "2:05" and as "125".
		int minutes = ((int)timeTaken) / 60;
		int seconds = ((int)timeTaken) % 60;
		
		
		SetValueWithKey(TIME_TAKEN_SECONDS, ((int)timeTaken).ToString());
		SetValueWithKey(TIME_TAKEN, minutes.ToString("0") + ":" + seconds.ToString("00"));
	}
}
