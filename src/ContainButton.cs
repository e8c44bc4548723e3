/*
 * Runs the post-battle contain sequence. The collider stays off until the LEVEL_UP_UI_DISABLED
 * event arrives. After that, a release, or a post-battle back-button event, starts a timed
 * coroutine. The coroutine turns the tube overlay green, hides both red sprites, plays the door
 * sound and closes both vault doors. When the left door reports it has closed, another delay
 * follows, then the captured ghost is recorded in the current wave and the scene moves to the map.
 * The isGhostContained flag lets the sequence start only once per instance.
 */
using UnityEngine;
using System.Collections;

public class ContainButton : MonoBehaviour
{
    [SerializeField]
    private VaultDoorAnimation leftDoor;
    [SerializeField]
    private VaultDoorAnimation rightDoor;
    /// <summary>
    /// Set on the first release and never cleared, so repeated presses or back-button events cannot
    /// restart the animations or the transition.
    /// </summary>
    private bool isGhostContained;
    [SerializeField]
    private UISprite redContainSprite;
    [SerializeField]
    private UISprite redLightSprite;
    [SerializeField]
    private UISprite tubeOverlay;
    [SerializeField]
    private BoxCollider enableOnClick;
    [SerializeField]
    private float initdelay = 0.5f;
    [SerializeField]
    private float delayContainSprite = 1f;
    [SerializeField]
    private float delayLightSprite = 1f;
    [SerializeField]
    private float delayTransitionToMap = 1.2f;
    [SerializeField]
    private Color greenTubeOverlayColor = new Color(101f, 218f, 65f, 1f);
    private BoxCollider box;

    private void Awake()
    {
        box = GetComponent<BoxCollider>();
        // The enableOnClick collider stays off until the sequence starts in OnPress.
        enableOnClick.enabled = false;
        // Subscribed in Awake rather than OnEnable so the event is heard even while the object is
        // inactive. EnableTouch removes itself after the first call, and OnDestroy covers the case
        // where the event never fires.
        BRATEVELEventManager.Instance.AddListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
        if (box != null)
        {
            // The button cannot be pressed until the level-up event enables this collider again.
            box.enabled = false;
        }	
    }
    
    private void OnEnable()
    {
        // Tied to OnEnable/OnDisable, so only an active button reacts to the back button.
        // RootPostBattle activates either this or the headquarters button, depending on the
        // outcome.
        BRATEVELEventManager.Instance.AddListener(BackButtonPressedPostBattle, BRATEVELEventDefines.BACK_BUTTON_PRESSED_POST_BATTLE);
    }

    private void OnDisable()
    {
        BRATEVELEventManager.Instance.DetachListener(BackButtonPressedPostBattle, BRATEVELEventDefines.BACK_BUTTON_PRESSED_POST_BATTLE);
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
    }

    private bool BackButtonPressedPostBattle(object obj)
    {
        // Treated as a release, so the back button runs the same contain sequence as tapping.
        OnPress(false);
        return false;
    }

    //	Button pressed
    private void OnPress(bool isPressed)
    {
        // NGUI sends OnPress(true) on touch down and OnPress(false) on release. Acting only on
        // false starts the sequence when the finger lifts.
        if (!isPressed && !isGhostContained)
        {
            enableOnClick.enabled = true;
            GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponentInChildren<AudioManager>().PlayAudio(AudioManager.MARKER_SOUND);
            isGhostContained = true;
            StartCoroutine(PlayContainGhostAnimations());
        }
    }

    private void DoorClosed()
    {
        // Only the left door is given this callback, so the map transition starts once, not once
        // per door.
        StartCoroutine(TransitionToMapCoroutine());
    }

    private bool EnableTouch(object o)
    {
        BRATEVELEventManager.Instance.DetachListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
        if (box != null)
        {
            box.enabled = true;
        }
        return false;
    }

    private void DetermineWaveComplete()
    {
        BattleResultData resultData = (GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG)).GetComponent<BattleResultData>();

        // A null value marks a battle that was not part of a wave.
        object waveIndex = resultData.GetValueWithKey(BattleResultData.WAVE_MARKER_INDEX);

        //	If this was a non-wave battle, skip wave check
        //	Also if tutorial, skip wave check
        if (waveIndex != null && !PlayerStats.Instance.TutorialMode)
        {
            // The value is read again and parsed. int.Parse throws if the stored string is not an
            // integer.
            int waveMarkerIndex = int.Parse(resultData.GetValueWithKey(BattleResultData.WAVE_MARKER_INDEX));
            GhostWaveManager.Instance.CurrentWave.GhostCapturedWithIndex(waveMarkerIndex);
        }
        else
        {
            Debug.Log("Non wave related battle ( Stay Puft or Tutorial Battle )");
        }
    }

    private void TransitionToMap()
    {
        //  Trigger event to show next puff placement on Stay Puft Marker
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.POST_BATTLE_END);
        SceneManager.Instance.TransitionToMap(SceneNameDefines.POST_BATTLE_SCENE);
    }

    private IEnumerator TransitionToMapCoroutine()
    {
        // The wave is updated before TransitionToMap, so the capture is recorded before the scene
        // changes.
        yield return new WaitForSeconds(delayTransitionToMap);

        DetermineWaveComplete();

        TransitionToMap();
    }

    private IEnumerator PlayContainGhostAnimations()
    {
        //	Wait for buttoning leverage
        yield return new WaitForSeconds(initdelay);

        //	Red Contain Light on back glass & tube background
        redContainSprite.enabled = false;
        tubeOverlay.color = greenTubeOverlayColor;

        //	wait
        yield return new WaitForSeconds(delayContainSprite);

        //	Front Red Light on Tube Background
        redLightSprite.enabled = false;

        yield return new WaitForSeconds(delayLightSprite);

        // Runs after initdelay + delayContainSprite + delayLightSprite, which is 2.5 s with the
        // defaults.
        GameObject.FindGameObjectWithTag(GOTagDefines.POST_BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>().PlayAudio(AudioManager.DOOR_CLOSE);

        leftDoor.CloseDoor(this.DoorClosed);
        // Both doors start in the same frame. The right door gets no callback.
        rightDoor.CloseDoor();
    }
}
