/*
 * Renders one mission as a UI cell. Setting the Mission property does the whole layout. It sets
 * the icon from the numeric UID, shows progress abbreviated to thousands, and shifts the
 * description right of the progress label. It then shows a check mark for completed missions or up
 * to three centred stars, and dims cells that are neither tracked nor complete. Awake clones three
 * stars from a template child before any Mission assignment. GiveUpStars hands the live stars away
 * and forces new ones on the next layout. Clicks are forwarded to an optional responder via
 * SendMessage.
 */
using UnityEngine;
using System.Collections;

public class MissionCell : MonoBehaviour {

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel descriptionLabel;
    [SerializeField]
    private UILabel progressLabel;
    [SerializeField]
    private UISprite backgroundSprite;
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UISprite trackBannerSprite;
    [SerializeField]
    private UISprite completeCheckSprite;
    [SerializeField]
    private GameObject starParent;
    [SerializeField]
    private bool ignoreCompletion;
    [SerializeField]
    private GameObject foreground;
    [SerializeField]
    private float starSpacing = 70f;
    [SerializeField]
    private float progressSpacing = 20f;
    [SerializeField]
    private bool showStars = true;

    /// <summary>
    /// Description width captured in Awake, before any layout narrows it, so repeated layouts
    /// subtract from the original width.
    /// </summary>
    private int startingLineWidth;
    private GameObject[] stars;
    private Mission mission;
    private GameObject originalStar;
    private bool iconSpriteChanged;
    private AudioManager menusAudioManager;
    private string bgSpriteName = "gb_call_Cell";
    public GameObject responder;

    public Mission Mission {
        get { return mission; }
        set {
            mission = value;
            if (mission == null) {
                Debug.LogWarning("Null Mission");
                return;
            }
            // UID must parse as an integer or this throws. UID "7" gives sprite "Icon_Call_07".
            int missionNumber = int.Parse(mission.UID);
            iconSprite.spriteName = "Icon_Call_" + missionNumber.ToString("00");
            // Pixel-perfect resizing is deferred to Update rather than done here.
            iconSpriteChanged = true;

            titleLabel.text = mission.Title.ToUpper();

            int currentProgress = (int)mission.CurrentProgress;
            string currentProgressStr = currentProgress.ToString();
            int maxProgress = (int)mission.MaxProgress;
            string maxProgressStr = maxProgress.ToString();

            // Values above 999 are truncated to whole thousands. For example, 12500 of 20000 shows
            // "12k/20k", and 999 stays "999".
            if (currentProgress > 999) {
                currentProgressStr = currentProgress / 1000 + "k";
            }
            if (maxProgress > 999) {
                maxProgressStr = maxProgress / 1000 + "k";
            }
            progressLabel.text = currentProgressStr + "/" + maxProgressStr;
            descriptionLabel.text = mission.Description;
            // Description starts where the progress label ends plus progressSpacing, and its line
            // width shrinks by the same amount to stay inside the cell.
            float progressWidth = progressLabel.relativeSize.x * progressLabel.transform.localScale.x + progressSpacing;
            Vector3 descriptionPos = descriptionLabel.transform.localPosition;
            descriptionPos.x = progressWidth;
            descriptionLabel.transform.localPosition = descriptionPos;
            descriptionLabel.lineWidth = startingLineWidth - (int)progressWidth;

            if (stars == null) {
                CreateStars();
            }
            // All stars are hidden first so a reused cell does not keep stars from a previous
            // mission.
            for (int i = 0; i < stars.Length; i++) {
                stars[i].GetComponent<UISprite>().enabled = false;
            }
            backgroundSprite.spriteName = bgSpriteName + "Default";
            if (Mission.IsCompleted && !ignoreCompletion) {
                backgroundSprite.spriteName = bgSpriteName+ "Press";
                completeCheckSprite.enabled = true;
            } else {
                completeCheckSprite.enabled = false;
                // Centres the visible stars around zero. For 3 stars at 70 spacing the offsets are
                // -70, 0 and 70; for 1 star the offset is 0. The offset is applied to the y
                // coordinate.
                float startX = -((Mission.Stars - 1) * starSpacing) / 2f;
                // Indexes the three created stars, so a mission with more than three stars would
                // overrun the array.
                for (int i = 0; i < mission.Stars; i++) {
                    GameObject star = stars[i];
                    if (showStars) {
                        star.GetComponent<UISprite>().enabled = true;
                    }
                    star.transform.localPosition = new Vector3(0, startX, 0);
                    startX += starSpacing;
                }
            }
            if (trackBannerSprite != null) {
                trackBannerSprite.enabled = MissionController.Instance.IsTrackedMission(mission);
            }
            // Untracked, incomplete missions get the foreground object shown and black description
            // text. Tracked or completed ones hide the foreground.
            if (!MissionController.Instance.IsTrackedMission(mission) && !mission.IsCompleted) {
                if (foreground != null) {
                    foreground.SetActiveRecursively(true);
                }
                descriptionLabel.color = Color.black;
            } else if (foreground != null) {
                foreground.SetActiveRecursively(false);
            }
        }
    }

    void Awake() {
        startingLineWidth = descriptionLabel.lineWidth;
        // The first UISprite under starParent serves as the template and is kept hidden. Only its
        // clones are shown.
        originalStar = starParent.GetComponentInChildren<UISprite>().gameObject;
        CreateStars();
    }

    void Start() {
        menusAudioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
    }

    void Update() {
        if (iconSpriteChanged) {
            iconSpriteChanged = false;
            iconSprite.MakePixelPerfect();
        }
    }

    void CreateStars() {
        stars = new GameObject[3];
        originalStar.GetComponent<UISprite>().enabled = false;
        for (int i = 0; i < 3; i++) {
            stars[i] = Instantiate(originalStar) as GameObject;
            stars[i].transform.parent = starParent.transform;
            stars[i].transform.localScale = originalStar.transform.localScale;
        }
    }

    public GameObject[] GiveUpStars() {
        // Returns the first Stars stars and destroys the rest. Clearing the array makes the next
        // Mission assignment build a fresh set through CreateStars.
        GameObject[] giveUpStars = new GameObject[this.Mission.Stars];
        for (int i = 0; i < stars.Length; i++) {
            if (i < Mission.Stars) {
                giveUpStars[i] = stars[i];
            } else {
                Destroy(stars[i]);
            }
        }
        stars = null;
        return giveUpStars;
    }

    public void RefreshCell(object refresh) {
        string UID = (string)refresh;
        if (UID == this.Mission.UID) {
            // Re-assigning the same mission reruns the setter and redraws the cell only when the
            // UID matches.
            this.Mission = this.Mission;
        }
    }

    public void AnimateCheckMark(float duration) {
        completeCheckSprite.enabled = true;
        completeCheckSprite.color = Color.clear;
        Vector3 finalScale = completeCheckSprite.transform.localScale;
        // The check mark starts three times larger and transparent. It fades in over a tenth of
        // the duration and shrinks to its normal size over the full duration. The impact sound
        // plays when the shrink ends.
        completeCheckSprite.transform.localScale = finalScale * 3;
        TweenColor.Begin(completeCheckSprite.gameObject, duration / 10f, Color.white);
        TweenScale squishAnim = TweenScale.Begin(completeCheckSprite.gameObject, duration, finalScale);
        squishAnim.method = UITweener.Method.EaseIn;
        squishAnim.steeperCurves = true;
        StartCoroutine(PlayImpactSound(duration));
    }

    private IEnumerator PlayImpactSound(float delay) {
        yield return new WaitForSeconds(delay);
        menusAudioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_FAST);
    }
    void OnClick() {
        // Clicking a locked cell plays a sound but is still forwarded to the responder.
        if (!MissionController.Instance.IsTrackedMission(mission) && !mission.IsCompleted) {
            menusAudioManager.PlayAudio(AudioManager.LOCKED_CALL);
        }
        if (responder != null) {
            responder.SendMessage("MissionCellClicked", this);
        }
    }
}
