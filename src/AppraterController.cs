/*
 * Shows an in-app review prompt when the SHOW_APPRATER event fires. It prompts on every
 * levelToShowApprater-th player level, or on a qualifying ghost wave, provided that level or wave
 * is higher than the last one that triggered a prompt. The last-shown level and wave are kept as a
 * JSON object in encrypted save data, so a prompt is not repeated after a restart.
 */
using UnityEngine;

public class AppraterController : MonoBehaviour {

    private const string APPRATER_SAVE_KEY = "APPRATER";
    private const string APPRATER_LEVEL_KEY = "APPRATER_LEVEL";
    private const string APPRATER_WAVE_KEY = "APPRATER_WAVE_KEY";

    [SerializeField]
    private int levelToShowApprater = 2;
    [SerializeField]
    private int waveToShowApprater = 1;

    private int lastShownLevel;
    private int lastShownWaveIndex;

    private MissionController missionController;

	// Use this for initialization
	void Start () {
        BRATEVELEventManager.Instance.AddListener(ShowApprater, BRATEVELEventDefines.SHOW_APPRATER);
        missionController = MissionController.Instance;
        LoadApprater();
	}

    private void OnDestroy(){
        BRATEVELEventManager.Instance.DetachListener(ShowApprater, BRATEVELEventDefines.SHOW_APPRATER);
    }

    private bool ShowApprater(object nothing) {
        // One is subtracted from the player level number. With levelToShowApprater 2 and level
        // number 5, level is 4, which is divisible by 2 and shows the prompt if lastShownLevel is
        // below 4.
        int level = missionController.PlayerLevel.LevelNumber - 1;
        int wave = GhostWaveManager.Instance.CurrentWaveIndex;
        bool shouldShow = level > lastShownLevel && level % levelToShowApprater == 0;
        bool shouldShowWave = wave > lastShownWaveIndex && wave % waveToShowApprater == 1;
        // The level rule wins. The wave rule is only checked when the level rule does not fire,
        // and only the matching counter is advanced.
        if (shouldShow) {
            lastShownLevel = level;
            ShowAppraterHelper();
        } else if (shouldShowWave) {
            lastShownWaveIndex = wave;
            ShowAppraterHelper();
        }
        return false;
    }

    private void ShowAppraterHelper() {
        // Saved before asking, so the prompt is recorded even if the review dialog is dismissed.
        SaveApprater();
        EtceteraAndroid.resetAskForReview();
        EtceteraAndroid.askForReviewNow("Who You Gonna Call?", "Like Busting Ghosts?  Rate us on Google Play!", "com.example.ghostbusters", false); 
    }

    private void SaveApprater() {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField(APPRATER_LEVEL_KEY, lastShownLevel);
        obj.AddField(APPRATER_WAVE_KEY, lastShownWaveIndex);
        BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(APPRATER_SAVE_KEY, obj.ToString());
    }

    private void LoadApprater() {
        // An empty default marks "never saved", in which case both counters start at 0.
        string jsonString = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(APPRATER_SAVE_KEY, string.Empty);
        if (!string.IsNullOrEmpty(jsonString)) {
            JSONObject obj = new JSONObject(jsonString);
            lastShownLevel = (int)JSONObject.GetNumber(obj.GetField(APPRATER_LEVEL_KEY), 0);
            lastShownWaveIndex = (int)JSONObject.GetNumber(obj.GetField(APPRATER_WAVE_KEY), 0);
        } else {
            lastShownLevel = 0;
            lastShownWaveIndex = 0;
        }
    }
}
