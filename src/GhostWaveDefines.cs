/*
 * Holds the JSON keys that GhostWaveManager and GhostWave use to save and load wave progress, so
 * changing a value stops previously saved data from being read back.
 */
using UnityEngine;

public class GhostWaveDefines : MonoBehaviour
{
    public static readonly string GHOST_WAVES = "waves";
    public static readonly string CURRENT_WAVE = "current";
    
    //Tuple defines
    public static readonly string GHOST_NAME = "nm";
    public static readonly string GHOST_LEVEL = "lv";
    public static readonly string IS_CAPTURED = "isCaptured";
    
    public static readonly string WAVE_TUPLES = "waveTuples";
    public static readonly string WAVE_TIME_SPENT = "timeSpent";
    public static readonly string STASIS_USED = "stasisUsed";
    public static readonly string BOMBS_USED = "bombsUsed";

    public static readonly string NEWSPAPER_TITLE = "title";

    public static readonly string IS_STAYPUFT_LOCKED = "spLocked";
}
