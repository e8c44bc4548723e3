using UnityEngine;

/// <summary>
/// One ghost slot of a wave: which ghost, at which difficulty level, and whether it has been
/// caught. Saved as {"nm": ghost, "lv": level, "isCaptured": caught}.
/// </summary>
[System.Serializable]
public class GhostLevelTuple {
	
	//Index into GhostManager.GhostNames
	[SerializeField]
	private GhostNameEnum ghostName;
	
	//Difficulty index for DifficultyManager.GhostDifficulty
	[SerializeField]
	private int ghostLevel;
	
	[SerializeField]
	private bool isCaptured;
	
	public GhostNameEnum GhostName {
		get { return ghostName; }
	}
	
	public int GhostLevel {
		get { return ghostLevel; }
	}
	
	public bool IsCaptured {
		get { return isCaptured; }
		set { isCaptured = value; }
	}
	
	/// <summary>
	/// Clears the capture; the ghost and its level stay.
	/// </summary>
	public void ResetProgress() {
		isCaptured = false;
	}
	
	public JSONObject Serialize() {
		JSONObject jTuple = new JSONObject(JSONObject.Type.OBJECT);
		jTuple.AddField(GhostWaveDefines.GHOST_NAME, (int)ghostName);
		jTuple.AddField(GhostWaveDefines.GHOST_LEVEL, ghostLevel);
		jTuple.AddField(GhostWaveDefines.IS_CAPTURED, isCaptured);
		return jTuple;
	}
	
	/// <summary>
	/// Each missing field keeps the value already held, so the two-field tuples of the remote wave
	/// strings leave the capture flag alone.
	/// </summary>
	public void Deserialize(JSONObject jTuple) {
		if (jTuple == null) {
			return;
		}
		ghostName = (GhostNameEnum)(int)JSONObject.GetNumber(jTuple.GetField(GhostWaveDefines.GHOST_NAME), (int)ghostName);
		ghostLevel = (int)JSONObject.GetNumber(jTuple.GetField(GhostWaveDefines.GHOST_LEVEL), ghostLevel);
		isCaptured = JSONObject.GetBoolean(jTuple.GetField(GhostWaveDefines.IS_CAPTURED), isCaptured);
	}
}
