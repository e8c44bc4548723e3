/*
 * Debug button that starts a battle at once: it keeps the tagged BattleResultData object across
 * scene loads, fills its location entries with fixed values, then asks for the pre-battle
 * transition.
 */
using UnityEngine;

public class DebugFightNow : MonoBehaviour
{
    private DifficultyManager difficulty;
    private BattleResultData battleData;

    void Start()
    {
        battleData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
    }

    void OnClick()
    {
        // Without this the data object would be destroyed by the scene change.
        DontDestroyOnLoad(battleData.gameObject);

        battleData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION, "None");
        battleData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION_ID, "kjdsfjfdghgewfgj");
        SceneManager.Instance.TransitionToPreBattle();
    }
}
