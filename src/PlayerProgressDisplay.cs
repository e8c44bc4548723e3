/*
 * Shows the player's level number, title, name, avatar and a row of star slots, and animates new
 * stars flying into that row. Awake clones one template star into maxStars slots, and SetDisplay
 * colors them from MissionController's level state. TakeStars starts a chain: NextStar tweens one
 * star to the first open slot, and the tween calls StarAnimationFinished. That method lights the
 * slot, adds the star in MissionController, and either continues with the next star or, on
 * level-up, plays the final effect and hands over to the level-up callback. Slot state is read
 * from sprite names ending in active, inactive or fade.
 */
using System.Collections;
using UnityEngine;
public class PlayerProgressDisplay : MonoBehaviour
{
    public delegate void CallBack();
    [SerializeField]
    private UISprite avatarIcon;
    [SerializeField]
    private UILabel levelNumberLabel;
    [SerializeField]
    private UILabel levelTitleLabel;
    [SerializeField]
    private GameObject baseStar;
    [SerializeField]
    private GameObject sparksGameObject;
    [SerializeField]
    private GameObject finalSparksObject;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private float levelSpacing = 10;
    [SerializeField]
    private string starBaseName = "gb_call_star";
    [SerializeField]
    private string avatarImageName = "gb_call_Avatar";
    [SerializeField]
    private int maxStars = 7;
    [SerializeField]
    private float animationDuration = 0.5f;
    [SerializeField]
    private float starSpacing = 20;
    private GameObject[] stars;
    private GameObject[] newStars;
    private int animationIndex;
    private CallBack animationCallback;
    private CallBack levelUpCallback;
    private AudioManager menusAudioManager;

    /// <summary>
    /// Returns the first star whose sprite is not yet "active", scanning from the left; the last
    /// slot if all maxStars slots are active, as they are at the highest level.
    /// </summary>
    private GameObject NextOpenStar
    {
        get
        {
            int i = 0;
            GameObject star = null;
            // star starts as null, so the first slot is always taken. The loop then advances only
            // while the slot just taken is active.
            while(i < stars.Length && (null == star || (star.GetComponent<UISprite>().spriteName == (starBaseName + "active"))))
            {
                star = stars[i++];
            }
            return star;
        }
    }

    void Awake()
    {
        // The slot count is fixed by maxStars, and SetDisplay styles every slot.
        stars = new GameObject[maxStars];
        stars[0] = baseStar;
        baseStar.GetComponent<UISprite>().spriteName = starBaseName + "inactive";

        Vector3 localPosition = baseStar.transform.localPosition;
        for(int i = 1; i < stars.Length; i++)
        {
            // Each clone sits starSpacing to the right of the previous one; with a spacing of 20,
            // slot 3 is at the base x plus 60.
            localPosition.x += starSpacing;
            GameObject star = (GameObject)Instantiate(baseStar);
            star.transform.parent = baseStar.transform.parent;
            star.transform.localPosition = localPosition;
            stars[i] = star;
        }
    }

    // Use this for initialization
    void Start()
    {
        if(sparksGameObject != null) sparksGameObject.SetActiveRecursively(false);
        if(finalSparksObject != null) finalSparksObject.SetActiveRecursively(false);

        avatarIcon.spriteName = avatarImageName + PlayerStats.Instance.AvatarImageNumber;
        avatarIcon.MakePixelPerfect();

        menusAudioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();

        SetDisplay();
    }

    public void TakeStars(GameObject[] st, CallBack cb, CallBack levelUpCb)
    {
        // animationCallback runs once every star is placed without a level-up; levelUpCallback
        // runs after a level-up instead.
        animationCallback = cb;
        levelUpCallback = levelUpCb;
        animationIndex = 0;
        newStars = st;
        NextStar();
    }

    private void NextStar()
    {
        // Each star is reparented to this display and tweened to the first open slot, while it
        // scales to the template's size.
        if(animationIndex < newStars.Length)
        {
            GameObject star = newStars[animationIndex];

            star.layer = gameObject.layer;
            star.transform.parent = transform;
            TweenPosition tp = TweenPosition.Begin(star, animationDuration, NextOpenStar.transform.localPosition);
            // The tween finds StarAnimationFinished by this method name, so renaming that method
            // breaks the chain.
            tp.callWhenFinished = "StarAnimationFinished";
            tp.eventReceiver = gameObject;
            tp.method = UITweener.Method.EaseIn;
            tp.steeperCurves = true;

            TweenScale.Begin(star, animationDuration, baseStar.transform.localScale);
        }
        else
        {
            // Reached only when every star has been placed without a level-up.
            animationCallback();
        }
    }

    public void StarAnimationFinished()
    {
        // Marks the first open slot active to stand for the star that just landed.
        UISprite lastStar = NextOpenStar.GetComponent<UISprite>();

        lastStar.spriteName = starBaseName + "active";

        // AddStar returns true on level-up. The chain then stops here, so any remaining stars are
        // neither animated nor destroyed, and levelUpCallback takes over after the delay.
        if(MissionController.Instance.AddStar())
        {
            Trigger(finalSparksObject);

            int i = 0;
            foreach (GameObject star in stars)
            {
                UISprite sp = star.GetComponent<UISprite>();
                if (sp.spriteName != (starBaseName + "active"))
                    break;

                // Delays step by 0.1 s for each active slot from the left. With 5 active slots the
                // callback fires at 0.5 + 0.5 = 1.0 s.
                StartCoroutine(RotateOnDelay(star, 0.1f * i++));
            }
            StartCoroutine(StartOnDelay(levelUpCallback, 0.1f * i + 0.5f));
            // Destroyed after Trigger, because Trigger reads this star's position.
            Destroy(newStars[animationIndex]);
            newStars[animationIndex] = null;

            animationIndex++;
        }
        else
        {
            Trigger(sparksGameObject);

            menusAudioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_FAST);
            Destroy(newStars[animationIndex]);
            newStars[animationIndex] = null;

            animationIndex++;
            NextStar();
        }
    }

    private void Trigger(GameObject go)
    {
        // Moves the effect object to the current star's position and plays all its particle
        // systems. It needs newStars[animationIndex] to still exist, so it is called before that
        // star is destroyed.
        if(go == null) return;
        go.transform.parent = transform;
        go.transform.localPosition = newStars[animationIndex].transform.localPosition;
        go.SetActiveRecursively(true);
        ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in ps)
            p.Play();
    }

    private IEnumerator StartOnDelay(CallBack function, float delay)
    {
        yield return new WaitForSeconds(delay);
        function();
    }

    private IEnumerator RotateOnDelay(GameObject star, float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    public void SetDisplay()
    {
        MissionController.LevelInfo playerLevel = MissionController.Instance.PlayerLevel;
        // The level number is padded to two digits, so 7 shows as 07.
        levelNumberLabel.text = playerLevel.LevelNumber.ToString("00");

        if(null != playerLevel.LevelData)
        {
            levelTitleLabel.text = playerLevel.LevelData.LevelName.ToUpper();
            // The title is placed after the number's rendered width plus levelSpacing, so it
            // shifts right for wider numbers.
            float levelNumberWidth = levelNumberLabel.relativeSize.x * levelNumberLabel.transform.localScale.x;
            Vector3 curLocalPos = levelTitleLabel.transform.localPosition;
            curLocalPos.x = levelNumberLabel.transform.localPosition.x + levelNumberWidth + levelSpacing;
            levelTitleLabel.transform.localPosition = curLocalPos;

            int i = 0;
            if (null != nameLabel)
            {
                nameLabel.text = PlayerStats.Instance.PlayerName;
            }

            foreach(GameObject s in stars)
            {
                UISprite star = s.GetComponent<UISprite>();
                star.spriteName = starBaseName + "fade";
                // Example: with StarsToLevel 5, 2 stars earned and 7 slots, slots 0 to 1 are
                // active, 2 to 4 inactive and 5 to 6 faded. At the maximum level every slot shows
                // active.
                if(i < playerLevel.StarsEarnedInLevel || MissionController.Instance.PlayerLevel.LevelNumber >= MissionController.Instance.MaxPlayerLevel)
                {
                    star.spriteName = starBaseName + "active";
                }
                else if(i < playerLevel.LevelData.StarsToLevel)
                {
                    star.spriteName = starBaseName + "inactive";
                }

                star.MakePixelPerfect();
                i++;
            }
        }
        else
        {
            Debug.LogWarning("Null Level Data");
        }
    }
}
