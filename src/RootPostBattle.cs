/*
 * Coordinates the post-battle screen. Start activates the foreground UI, finds the battle result
 * data and post-battle audio manager, and initialises the audio. PostBattleReady branches on
 * whether the win causes a level up. If it does, the screen waits for LEVEL_UP_UI_DISABLED. If
 * not, it fires that event itself, which enables the contain and headquarters buttons' colliders.
 * Either way it then shows the busted or escaped UI, plays the outcome music and runs the reward
 * count or reveals the share button. OnDestroy unsubscribes the back button, clears stored
 * pictures and destroys the battle result object.
 */
using UnityEngine;
using System.Collections;

public class RootPostBattle : MonoBehaviour
{
    [SerializeField]
    private GameObject postbattleForegroundUI;
    [SerializeField]
    private UISprite ghostBustedLabel;
    [SerializeField]
    private UISprite ghostEscapedLabel;
    [SerializeField]
    private UISprite ghostEscapedVignete;
    [SerializeField]
    private GameObject buttonContain;
    [SerializeField]
    private GameObject buttonHeadQuarters;
    [SerializeField]
    private GetCashAnimator cashAnimator;
    [SerializeField]
    private GameObject twitterButton;
    [SerializeField]
    private GameObject hideWhenLeveling;

    private BattleResultData battleResult;
    private AudioManager audioManager;

    [SerializeField]
    private GameObject topStats;
    [SerializeField]
    private float twitterFadeDuration = 0.2f;
	
    void Start ()
    {
        // Activated in code at Start.
        postbattleForegroundUI.SetActiveRecursively(true);
        //Get Data from Battle
        battleResult = (GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG)).GetComponent<BattleResultData>();

        audioManager = (GameObject.FindGameObjectWithTag(GOTagDefines.POST_BATTLE_AUDIO_MANAGER)).GetComponent<AudioManager>();

        audioManager.Init();
    }

    private void OnDestroy()
    {
        SceneManager.Instance.BackButtonPressed -= BackButtonPressed;
        //Clear out pictures from memory for post battle
        PictureStorage.Instance.ClearAllPicturesFromMemory();

        if (battleResult != null)
        {
            // The battle result object is destroyed with this screen, so the buttons that look it
            // up by tag must be done with it first.
            Destroy(battleResult.gameObject);
        }
    }

    public void PostBattleReady()
    {
        // Because && short-circuits, LevelUp() is only called after a win. bool.Parse throws if
        // the stored outcome is null or not "true"/"false" in any letter case.
        if (bool.Parse(battleResult.GetValueWithKey(BattleResultData.BATTLE_OUTCOME)) && MissionController.Instance.LevelUp())
        {
            // This handler removes itself on the first call, so it runs at most once.
            BRATEVELEventManager.Instance.AddListener(LevelUpUIClosed, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
            hideWhenLeveling.SetActiveRecursively(false);              
        }
        else
        {
            BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);
            // Fired here because no level-up UI was shown. It lets listeners such as the contain
            // and headquarters buttons enable their colliders, just as closing a level-up UI
            // would.
            BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
            DetermineBattleOutcome();
            StartAnimations();
            // The app-rater event is queued only on this path. LevelUpUIClosed does not queue it.
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.SHOW_APPRATER);
        }
    }

    private bool LevelUpUIClosed(object o)
    {
        BRATEVELEventManager.Instance.DetachListener(LevelUpUIClosed, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
        // Restores the objects hidden while the level-up UI was open, then runs the same outcome
        // steps as the non-level-up path.
        hideWhenLeveling.SetActiveRecursively(true);
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);
        DetermineBattleOutcome();
        StartAnimations();
        return false;
    }

    private void StartAnimations()
    {
        if (bool.Parse(battleResult.GetValueWithKey(BattleResultData.BATTLE_OUTCOME)))
        {
            DifficultyStats currentLevel = DifficultyManager.Instance.CurrentDifficulty;

            int pettyCashReward = currentLevel.PettyCashReward;
            int busterBucksReward = 0;

            if (currentLevel.HasBusterBucksReward)
            {
                busterBucksReward = currentLevel.BusterBucksReward;
            }

            // With a reward of 0 or less, no coroutine runs, so on a win the share button is never
            // shown.
            if (pettyCashReward > 0)
            {
                StartCoroutine(AnimationCoroutine(pettyCashReward, busterBucksReward, currentLevel.HasBusterBucksReward));
            }
        }
        else
        {
            twitterButton.SetActiveRecursively(true);
            TweenColor.Begin(twitterButton, twitterFadeDuration, Color.white);
        }
    }

    private IEnumerator AnimationCoroutine(int pettyCashReward, int busterBucksReward, bool hasBusterBuckReward)
    {
        cashAnimator.SetUp(pettyCashReward, "CITY PAYOUT", true);

        // Waiting for the first count to finish is needed because the same animator is set up
        // again for the bonus.
        yield return StartCoroutine(cashAnimator.StartAnimating());

        //  If Stay Puft, add halloween money and animate that too.
        if (hasBusterBuckReward)
        {
            cashAnimator.SetUp(busterBucksReward, "STAY PUFT BONUS", false);
            yield return StartCoroutine(cashAnimator.StartAnimating());
        }

        // The share button fades in only after all count animations finish.
        twitterButton.SetActiveRecursively(true);
        TweenColor.Begin(twitterButton, twitterFadeDuration, Color.white);
    }

    private void DetermineBattleOutcome()
    {
        string winString = battleResult.GetValueWithKey(BattleResultData.BATTLE_OUTCOME);
        // Compares the raw string exactly. bool.Parse elsewhere also accepts other letter cases
        // such as "True".
        if(winString == "true")
        {
            EnableGhostBustedTitle(true);
            // Play win audio
            audioManager.PlayAudioQueued(AudioManager.POST_BATTLE_WIN, AudioManager.POST_BATTLE_MUSIC, 0.0f);
        }
        else
        {
            EnableGhostBustedTitle(false);

            // Play lose audio
            audioManager.PlayAudioQueued(AudioManager.POST_BATTLE_LOSE, AudioManager.POST_BATTLE_MUSIC, 0.0f);
        }
    }

    private void EnableGhostBustedTitle(bool isEnabled)
    {
        ghostBustedLabel.enabled = isEnabled;
        ghostEscapedLabel.enabled = !isEnabled;
        ghostEscapedVignete.enabled = !isEnabled;
        // Win shows the contain button and loss shows the headquarters button. Their back-button
        // listeners follow OnEnable/OnDisable, so only the shown one reacts.
        buttonContain.SetActiveRecursively(isEnabled);
        buttonHeadQuarters.SetActiveRecursively(!isEnabled);
        topStats.SetActiveRecursively(isEnabled);

        // Subscribed only once the outcome UI is set, so the back button does nothing before then.
        // It is removed in OnDestroy.
        SceneManager.Instance.BackButtonPressed += BackButtonPressed;
    }

    private void BackButtonPressed()
    {
        // Forwarded as BACK_BUTTON_PRESSED_POST_BATTLE, which the active contain or headquarters
        // button handles.
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BACK_BUTTON_PRESSED_POST_BATTLE);
    }
}
