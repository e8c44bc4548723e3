/*
 * Positions the post-battle ghost and drives its animation and sounds. At Start it parents the
 * ghost to the main camera and applies the post-battle position, scale and rotation stats. It
 * picks the capture or escape clip as a looping idle from the stored outcome string and fires
 * SHOW_GHOST_POST_BATTLE. In Update, a first touch inside a central screen rectangle switches to
 * the frantic clip. A touch that began there also plays a randomly chosen laugh or shriek. With no
 * touches, it returns to the looping clip.
 */
using System;
using UnityEngine;

public class PostBattleGhostManager : MonoBehaviour
{
    [SerializeField]
    private string captureClip;
    [SerializeField]
    private string escapedClip;
    [SerializeField]
    private string franticClip;

    private Animation anim;
    private string loopingClip;
    private Rect tickleRect;
    private GhostStats.PostBattlePhaseStats ghostStats;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = (GameObject.FindGameObjectWithTag(GOTagDefines.POST_BATTLE_AUDIO_MANAGER)).GetComponent<AudioManager>();
        //Setup parent
        transform.parent = Camera.main.transform;
        ghostStats = gameObject.GetComponent<GhostStats>().PostBattleStats;
        //Apply local offset position
        gameObject.transform.localPosition = ghostStats.Position;
        gameObject.transform.localScale = ghostStats.Scale;
        gameObject.transform.localRotation = Quaternion.Euler(ghostStats.Rotation);
        
        
        //Check result of battle
        BattleResultData result = (GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG)).GetComponent<BattleResultData>();
        string winString = result.GetValueWithKey(BattleResultData.BATTLE_OUTCOME);
        // Only the exact string "true" selects the capture clip. Any other value, including null,
        // selects the escape clip.
        if (winString == "true")
        {
            //Win animation
            loopingClip = captureClip;
        }
        else
        {
            //Escape animation
            loopingClip = escapedClip;
        }

        anim = gameObject.GetComponentInChildren<Animation>();
        anim[loopingClip].wrapMode = WrapMode.Loop;
        anim.CrossFade(loopingClip);

        // The frantic clip plays once per CrossFade instead of looping. It is restarted each frame
        // a touch stays inside the rectangle.
        anim[franticClip].wrapMode = WrapMode.Once;

        // Covers the middle half of the width and 40% of the height from a quarter in. On a
        // 1024×768 screen that is x 256–768 and y 192–499.2.
        tickleRect = new Rect(0.25f * Screen.width, 0.25f * Screen.height, 0.5f * Screen.width, 0.4f * Screen.height);
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.SHOW_GHOST_POST_BATTLE);
        

    }

    private void Update()
    {
        if (Input.touches.Length > 0)
        {
            Vector3 adjTouch = Input.touches[0].position;
            // Mirrors the touch in both axes before the rectangle test. On 1024×768, a touch at
            // (100, 50) is tested as (924, 718).
            adjTouch.x = Screen.width - adjTouch.x;
            adjTouch.y = Screen.height - adjTouch.y;
            if (tickleRect.Contains(adjTouch))
            {
                anim.CrossFade(franticClip);
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    //Pick random laughy sound        
                    audioManager.PlayAudio((NGUITools.RandomRange(0, 1) == 0 ? AudioManager.GHOST_LAUGH : AudioManager.GHOST_SHRIEK) + NGUITools.RandomRange(1, 4) + GhostManager.Instance.GhostGenderName,
                        AudioManager.GHOST_LAUGH + 1 + GhostManager.Instance.GhostGenderName);
                }
            }
        }
        else
        {
            // Only runs when no finger is down. A touch outside the rectangle leaves the current
            // clip alone.
            anim.CrossFade(loopingClip);
        }
    }
}
