/*
 * Runs a repeating countdown that gates the Stay Puft fight, which becomes available once the
 * remaining time reaches zero; ResetTimer restarts the countdown at the configured cycle length.
 * Update ticks it every frame. Time spent away is subtracted using a timestamp written by
 * Serialize, either when the app resumes or when saved data is loaded. The cycle length and the
 * wave threshold come from remote item parameters, and an Android local notification is scheduled
 * on reset and cancelled when the countdown ends.
 */
using System;
using UnityEngine;

public class StayPuftStats : MonoBehaviour
{
    private const string AB_STAYPUFT_CONFIG = "STAYPUFT.CONFIG";
    private const string AB_CYCLE_LENGTH = "CYCLELENGTH";
    private const string TIME_LEFT_IN_CYCLE = "SECONDS_LEFT_IN_CYCLE";
    private const string TIME_STAMP_ON_PAUSE = "TIME_STAMP_ON_PAUSE";
    private const string AB_STAYPUFT_APPEARS_AFTER_WAVE = "SP_APPEAR_AFTER_WAVE";

    private static StayPuftStats s_Instance;
    [SerializeField]
    private float timeRemainingInCycle;
    // Stayputf appears after x waves
    [SerializeField]
    private int stayPuftAppearsAfterWave;
    [SerializeField]
    private float cycleInSeconds = 240f;
    /// <summary>
    /// Keeps the finished countdown, which is clamped to 0 on every frame, from repeating the JNI
    /// cancel call; scheduling a notification clears it.
    /// </summary>
    private bool isNotificationCancelled;

    /// <summary>
    /// DateTime.MinValue means no elapsed time is waiting to be subtracted.
    /// </summary>
    private DateTime timeStampOnPause = DateTime.MinValue;

    public static StayPuftStats Instance
    {
        get
        {
            if (s_Instance == null)
            {
                Debug.LogError("You are trying to access stay puft stats before it is set up.");
            }

            return s_Instance;
        }
    }

    public bool CanFightStayPuft
    {
        get
        {
            // An exact comparison is enough because CountDownCycleTimer pins every non-positive
            // value to 0.
            return timeRemainingInCycle == 0;
        }
    }

    public float CycleInSeconds
    {
        get
        {
            return cycleInSeconds;
        }
    }

    public float TimeRemainingInCycle
    {
        get
        {
            return timeRemainingInCycle;
        }
    }

    public int StayPuftAppearsAfterWave { get { return stayPuftAppearsAfterWave; } }
    void Awake()
    {
        s_Instance = this;
    }

    void Start()
    {
        AnalyticsManager.ItemsConfigurationUpdated += ResourcesUpdated;
        ResourcesUpdated();
    }

    void OnDestroy()
    {
        AnalyticsManager.ItemsConfigurationUpdated -= ResourcesUpdated;
    }

    /// <summary>
    /// Has an effect on resume only if Serialize stored a timestamp since the last subtraction.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (!isPaused)
        {
            SubtractTimeStamp();
        }
    }

    void Update()
    {
        CountDownCycleTimer(Time.deltaTime);
    }

    public void ResetTimer()
    {
        // Starts a full cycle; for example, the default makes the fight unavailable for 240
        // seconds.
        this.timeRemainingInCycle = (cycleInSeconds);
        ScheduleLocalNotification();
    }

    public JSONObject Serialize()
    {
        JSONObject jStayPuftStats = new JSONObject(JSONObject.Type.OBJECT);

        // Only save and load the time remaining because we don't change the cycle length - we get it from the server
        jStayPuftStats.AddField(TIME_LEFT_IN_CYCLE, (int)this.timeRemainingInCycle);

        // Stamped on every save so that a later resume or load can subtract the real time that has
        // passed since.
        timeStampOnPause = DateTime.Now;
        // Stored as the string of ToBinary's 64-bit value, which DateTime.FromBinary turns back
        // into the same instant in Deserialize.
        jStayPuftStats.AddField(TIME_STAMP_ON_PAUSE, timeStampOnPause.ToBinary().ToString());

        return jStayPuftStats;
    }

    public void Deserialize(JSONObject jStayPuftStats)
    {
        if (jStayPuftStats != null)
        {
            // A missing field falls back to the current cycle length, which is a full cycle, and
            // the int cast drops the fraction.
            this.timeRemainingInCycle = (int)JSONObject.GetNumber(jStayPuftStats.GetField(TIME_LEFT_IN_CYCLE), this.cycleInSeconds);

            string savedTimeStamp = JSONObject.GetString(jStayPuftStats.GetField(TIME_STAMP_ON_PAUSE));
            if (!string.IsNullOrEmpty(savedTimeStamp))
            {
                this.timeStampOnPause = DateTime.FromBinary(Int64.Parse(savedTimeStamp));
                // The time since the save is subtracted at once; for example, 100 seconds saved
                // and 30 seconds closed leaves 70.
                SubtractTimeStamp();
            }
        }
    }

    private void ResourcesUpdated()
    {
        JSONObject jConfigJson = AnalyticsManager.GetItemParams(AB_STAYPUFT_CONFIG);

        if (jConfigJson == null)
        {
            Debug.LogWarning("The stay puft config resource does not exist.");
        }
        else
        {
            // Fields absent from the configuration keep their current values.
            cycleInSeconds = (float)JSONObject.GetNumber(jConfigJson.GetField(AB_CYCLE_LENGTH), cycleInSeconds);
            stayPuftAppearsAfterWave = (int)JSONObject.GetNumber(jConfigJson.GetField(AB_STAYPUFT_APPEARS_AFTER_WAVE), stayPuftAppearsAfterWave);
        }
    }

    /// <summary>
    /// Counts down and then pins the result at 0, cancelling the notification; for example, 2
    /// seconds left and a 5-second step gives 0 rather than -3.
    /// </summary>
    private void CountDownCycleTimer(float seconds)
    {
        if (this.timeRemainingInCycle >= 0)
        {
            this.timeRemainingInCycle -= seconds;
        }
        if (this.timeRemainingInCycle <= 0)
        {
            this.timeRemainingInCycle = 0;
            CancelNotifications();
        }
    }

    private void SubtractTimeStamp()
    {
        if (timeStampOnPause != DateTime.MinValue)
        {
            TimeSpan pausedDuration = DateTime.Now - timeStampOnPause;
            CountDownCycleTimer((float)pausedDuration.TotalSeconds);
            // Cleared so the same pause is not subtracted twice, for example by both a resume and
            // a load.
            timeStampOnPause = DateTime.MinValue;
        }
    }

    private void CancelNotifications()
    {
        if (!isNotificationCancelled)
        {

            // The local JNI frame lets every Java reference created in this block be released
            // together by PopLocalFrame.
            AndroidJNI.PushLocalFrame(32);
            AndroidJavaClass jc = new AndroidJavaClass("com.ralnerio.common.BRATEVELLocalNotification");
            AndroidJavaObject script = jc.CallStatic<AndroidJavaObject>("Instance");
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            script.Call("CancelNotification", currentActivity);
            jc = null;
            UnityPlayer = null;
            currentActivity = null;
            script = null;
            AndroidJNI.PopLocalFrame(IntPtr.Zero);

            isNotificationCancelled = true;
        }
    }

    private void ScheduleLocalNotification()
    {
        // Cancels first so at most one notification is pending; when notifications are disabled,
        // the cancelled flag stays set.
        CancelNotifications();

        if (PlayerStats.Instance.LocalNotificationsEnabled)
        {
            isNotificationCancelled = false;

            AndroidJNI.PushLocalFrame(32);
            AndroidJavaClass jc = new AndroidJavaClass("com.ralnerio.common.BRATEVELLocalNotification");
            AndroidJavaObject script = jc.CallStatic<AndroidJavaObject>("Instance");
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes the truncated remaining time plus 3; for example, 240 seconds left sends 243.
            script.Call("RegisterNotification", currentActivity, (int)timeRemainingInCycle + 3);
            jc = null;
            UnityPlayer = null;
            currentActivity = null;
            script = null;
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
    }
}
