using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Quaneto Business and Mission Event Logging
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	#region Flurry and Swrve Account IDs

	/// <summary>
	/// The FLURR y_ iphoneke.
	/// </summary>
	private const string FLURRY_IPHONE_KEY = "YOUR_FLURRY_IPHONE_KEY";

	/// <summary>
	/// The FLURR y_ android key.
	/// </summary>
	private const string FLURRY_ANDROID_KEY = "YOUR_FLURRY_ANDROID_KEY";
	
	/// <summary>
	/// The CACHE d_ CONFI g_ KEY.
	/// </summary>
	private const string CACHED_CONFIG_KEY = "SWRVE.AB_RESOURCES.DATA";
	
	/// <summary>
	/// The UR labtest resources URL.
	/// </summary>
	private const string URLABTestResources = "https://abtest.analytics.example/api/1/user_resources";

	/// <summary>
	/// The RANDO m_ tes t_ PROPERT y_ KEY.
	/// </summary>
	private const string RANDOM_TEST_PROPERTY_KEY = "RANDOM_TEST_PROPERTY";
	
	/// <summary>
	/// The ove r_ heat_ limit.
	/// </summary>
	private const int OVERHEAT_LIMIT = 15;

	/// <summary>
	/// The highest session count that is still logged.
	/// </summary>
	private const int sessionCutoff = 30;

	/// <summary>
	/// The session count step between logged session events.
	/// </summary>
	private const int sessionDiff = 5;

	#endregion

	/// <summary>
	/// Swrve authentication information
	/// </summary>
	private static class SwrveAuthentication
	{
		public static int iOSGameID = 0;
		public static int AndroidGameID = 0;
		public static int SandboxGameID = 0;
		public static int AnalyticsGameID = 0;
		public static string iOSAPIKey = "YOUR_SWRVE_IOS_API_KEY";
		public static string AndroidAPIKey = "YOUR_SWRVE_ANDROID_API_KEY";
		public static string SandboxAPIKey = "YOUR_SWRVE_SANDBOX_API_KEY";
		public static string AnalyticsAPIKey = "YOUR_SWRVE_ANALYTICS_API_KEY";
		public static string PersonalKey = "YOUR_SWRVE_PERSONAL_KEY";
		public static string URLABTest = "https://abtest.analytics.example";

	}
	
	/// <summary>
	/// The battle analytics stats.
	/// </summary>
	class BattleAnalyticsStats
	{
		/// <summary>
		/// The max bucket power ups.
		/// </summary>
		const int maxBucketPowerUps = 4;

		#region Members - public

		/// <summary>
		/// The percent HP left value.
		/// </summary>
		public int percentHPLeft;

		/// <summary>
		/// The time to complete value.
		/// </summary>
		public int timeToComplete;

		/// <summary>
		/// The power ups used.
		/// </summary>
		public Dictionary<int, int> powerUpsUsed = new Dictionary<int, int>();

		#endregion

		#region Members - private

		/// <summary>
		/// The percent H p_ left bucket.
		/// </summary>
		private string[] percentHPLeftBucket = 
			new string [] { "0-9", "10-19", "20-29", "30-39", "40-49", "50-59", "60-69", "70-79", "80-89", "90-100" };
		
		/// <summary>
		/// The time bucket.
		/// </summary>
		private string[] timeBucket =
			new string[] { "0-19", "20-39", "40-59", "1min-1:19", "1:20-1:39", "1:40-1:59", "2min-2:19", "2:20-2:39", "2:40-2:59", "3min+" };

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyticsManager+BattleAnalyticsStats"/> class.
		/// </summary>
		public BattleAnalyticsStats()
		{
			for (int powerUpID = 0; powerUpID < maxBucketPowerUps; powerUpID++)
			{
				powerUpsUsed[powerUpID] = 0;
			}
		}

		#endregion

		#region Getters - public

		/// <value>
		/// Gets a value indicating whether this <see cref="AnalyticsManager+BattleAnalyticsStats"/> power up used.
		/// </value>
		public bool PowerUpUsed
		{
			get
			{
				foreach (int val in powerUpsUsed.Values)
				{
					if (val > 0)
					{
						return true;
					}
				}

				return false;
			}
		}

		#endregion

		#region - Resetting values

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
		{
			for (int powerUpID = 0; powerUpID < maxBucketPowerUps; powerUpID++)
			{
				powerUpsUsed[powerUpID] = 0;
			}
		}

		#endregion

		#region Bucket basic stats for analytics.

		/// <summary>
		/// Gets the percent HP bucket.
		/// </summary>
		/// <returns>
		/// The percent HP bucket.
		/// </returns>
		public string GetPercentHPBucket()
		{
			// Ten HP per bucket, clamped, so 100 falls in "90-100" and a negative value falls in
			// "0-9".
			int index = Mathf.Clamp(percentHPLeft / 10, 0, percentHPLeftBucket.Length - 1);
			return percentHPLeftBucket[index];
		}
	
		/// <summary>
		/// Gets the time bucket.
		/// </summary>
		/// <returns>
		/// The time bucket.
		/// </returns>
		public string GetTimeBucket()
		{
			// Twenty seconds per bucket. For example, 85 gives index 4, which is "1:20-1:39", and
			// anything from 180 upward is "3min+".
			int index = Mathf.Clamp(timeToComplete / 20, 0, timeBucket.Length - 1);
			return timeBucket[index];
		}

		/// <summary>
		/// Gets the power up bucket.
		/// </summary>
		/// <returns>
		/// The power up bucket.
		/// </returns>
		/// <param name='powerUpsUsed'>
		/// Power ups used.
		/// </param>
		public string GetPowerUpBucket(int powerUpsUsed)
		{
			if (powerUpsUsed >= maxBucketPowerUps)
			{
				return (maxBucketPowerUps + "+");
			}

			return powerUpsUsed.ToString();
		}

		#endregion
	}

	/// <summary>
	/// The trap analytics stats.
	/// </summary>
	class TrapAnalyticsStats
	{
		#region Members - public

		/// <summary>
		/// The trapping complete value.
		/// </summary>
		public bool trappingComplete;

		#endregion
	}

	/// <summary>
	/// The session end stats.
	/// </summary>
	class SessionEndStats
	{
		#region Members - public

		/// <summary>
		/// The session length value.
		/// </summary>
		public float sessionLength;

		/// <summary>
		/// The battles fought value.
		/// </summary>
		public int battlesFought;

		/// <summary>
		/// The upgrades purchased value.
		/// </summary>
		public int upgradesPurchased;

		#endregion

		#region Members - private

		/// <summary>
		/// The battles fought max.
		/// </summary>
		private int battlesFoughtMax = 10;

		/// <summary>
		/// The upgrades purchased max.
		/// </summary>
		private int upgradesPurchasedMax = 10;

		#endregion

		#region Bucket basic stats for analytics.

		/// <summary>
		/// Gets the battles bucket.
		/// </summary>
		/// <returns>
		/// The battles bucket.
		/// </returns>
		public string GetBattlesBucket()
		{
			if (battlesFought >= battlesFoughtMax)
			{
				return battlesFoughtMax + "+";
			}

			return battlesFought.ToString();
		}

		/// <summary>
		/// Gets the upgrades bucket.
		/// </summary>
		/// <returns>
		/// The upgrades bucket.
		/// </returns>
		public string GetUpgradesBucket()
		{
			if (upgradesPurchased >= upgradesPurchasedMax)
			{
				return upgradesPurchasedMax + "+";
			}

			return upgradesPurchased.ToString();
		}

		/// <summary>
		/// Gets the length of the session bucket.
		/// </summary>
		/// <returns>
		/// The session length bucket.
		/// </returns>
		public string GetSessionLengthBucket()
		{
			// sessionLength holds the realtime at the last Reset, not a duration. Before the first
			// Reset it is 0, so the time measured is since startup.
			float timeElapsed = Time.realtimeSinceStartup - sessionLength;
			if (timeElapsed <= 5.0f)
			{
				return "00:00-00:05";
			}
			else if (timeElapsed <= 30.0f)
			{
				return "00:06-00:30";
			}
			else if (timeElapsed <= 120.0f)
			{
				return "00:31-2:00";
			}
			else if (timeElapsed <= 300.0f)
			{
				return "2:01-5:00";
			}
			else if (timeElapsed <= 600.0f)
			{
				return "5:01-10:00";
			}
			else if (timeElapsed <= 900.0f)
			{
				return "10:01-15:00";
			}
			else if (timeElapsed <= 1200.0f)
			{
				return "15:01-20:00";
			}

			return "20:01-30+";
		}

		#endregion

		#region - Resetting

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
		{
			battlesFought = 0;
			upgradesPurchased = 0;
			sessionLength = Time.realtimeSinceStartup;
		}

		#endregion
	}

	/// <summary>
	/// The level analytics stats.
	/// </summary>
	class LevelAnalyticsStats
	{
		#region Serialization keys
		
		/// <summary>
		/// The SESSION s_ KEY.
		/// </summary>
		private const string SESSIONS_KEY = "TOTAL_SESSIONS";
		
		/// <summary>
		/// The STAR t_ TIM e_ KEY.
		/// </summary>
		private const string START_TIME_KEY = "START_TIME";
		
		/// <summary>
		/// The MONE y_ SPEN t_ KEY.
		/// </summary>
		private const string MONEY_SPENT_KEY = "TOTAL_MONEY_SPENT";

		/// <summary>
		/// The HAR d_ CURRENC y_ GAINE d_ KEY.
		/// </summary>
		private const string HARD_CURRENCY_GAINED_KEY = "TOTAL_HARD_CURRENCY_OBTAINED";

		/// <summary>
		/// The SOF t_ CURRENC y_ GAINE d_ KEY.
		/// </summary>
		private const string SOFT_CURRENCY_GAINED_KEY = "TOTAL_SOFT_CURRENCY_OBTAINED";

		/// <summary>
		/// The LEVE l_ ANALYTIC s_ SAV e_ KEY.
		/// </summary>
		private const string LEVEL_ANALYTICS_SAVE_KEY = "LEVEL_ANALYTICS";

		#endregion
		
		#region Members - public
		
		/// <summary>
		/// The total sessions taken value.
		/// </summary>
		public int totalSessionsTaken;
		
		/// <summary>
		/// The start time value.
		/// </summary>
		public DateTime startTime = System.DateTime.MinValue;
		
		/// <summary>
		/// The total money spent value.
		/// </summary>
		public float totalMoneySpent;
		
		/// <summary>
		/// The total hard currency obtained value.
		/// </summary>
		public int totalHardCurrencyObtained;
		
		/// <summary>
		/// The total soft currency obtained value.
		/// </summary>
		public int totalSoftCurrencyObtained;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyticsManager+LevelAnalyticsStats"/> class.
		/// </summary>
		public LevelAnalyticsStats()
		{
			
		}

		#endregion
		
		#region Resetting
		
		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
		{
			// The count starts at 1, because the current session counts as the first.
			totalSessionsTaken = 1;
			startTime = System.DateTime.Now;
			totalMoneySpent = 0.0f;
			totalHardCurrencyObtained = 0;
			totalSoftCurrencyObtained = 0;
		}
		
		#endregion

		#region Serialization

		/// <summary>
		/// Serialize this instance.
		/// </summary>
		/// <returns>
		/// The serialize.
		/// </returns>
		public JSONObject Serialize()
		{
			JSONObject ret = new JSONObject(JSONObject.Type.OBJECT);
			ret.AddField(SESSIONS_KEY, totalSessionsTaken);
			// The binary DateTime is stored as text, so every digit of the tick value is kept.
			ret.AddField(START_TIME_KEY, startTime.ToBinary().ToString(CultureInfo.InvariantCulture));
			ret.AddField(MONEY_SPENT_KEY, totalMoneySpent);
			ret.AddField(HARD_CURRENCY_GAINED_KEY, totalHardCurrencyObtained);
			ret.AddField(SOFT_CURRENCY_GAINED_KEY, totalSoftCurrencyObtained);
			
			return ret;
		}
		
		/// <summary>
		/// Deserialize the specified json.
		/// </summary>
		/// <param name='json'>
		/// Json.
		/// </param>
		public void Deserialize(JSONObject json)
		{
			totalSessionsTaken = (int)JSONObject.GetNumber(json.GetField(SESSIONS_KEY), 0);
			
			// A start time of zero, or a missing field read as zero, turns into DateTime.MinValue,
			// which is treated as no stored start time and replaced with now.
			// Older saves hold it as a float, read as before.
			long startTimeBinary;
			if (!long.TryParse(JSONObject.GetString(json.GetField(START_TIME_KEY)), NumberStyles.Integer, CultureInfo.InvariantCulture, out startTimeBinary))
			{
				startTimeBinary = (long)JSONObject.GetNumber(json.GetField(START_TIME_KEY));
			}
			System.DateTime parseDateTime = System.DateTime.FromBinary(startTimeBinary);
			if (parseDateTime == System.DateTime.MinValue)
			{
				startTime = System.DateTime.Now;
			}
			else
			{
				startTime = parseDateTime;
			}
			
			totalMoneySpent = (float)JSONObject.GetNumber(json.GetField(MONEY_SPENT_KEY), 0);
			totalHardCurrencyObtained = (int)JSONObject.GetNumber(json.GetField(HARD_CURRENCY_GAINED_KEY), 0);
			totalSoftCurrencyObtained = (int)JSONObject.GetNumber(json.GetField(SOFT_CURRENCY_GAINED_KEY), 0);
		}
		
		/// <summary>
		/// Saves the stats.
		/// </summary>
		public void SaveStats()
		{
			JSONObject info = Serialize();
			BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(LEVEL_ANALYTICS_SAVE_KEY, info.ToString());
		}
		
		/// <summary>
		/// Loads the stats.
		/// </summary>
		public void LoadStats()
		{
			JSONObject info = new JSONObject(BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(LEVEL_ANALYTICS_SAVE_KEY, String.Empty));
			Deserialize(info);
		}
		
		#endregion
		
		#region Bucket basic stats for analytics.
		
		/// <summary>
		/// Sessions the bucket.
		/// </summary>
		/// <returns>
		/// The bucket.
		/// </returns>
		public string SessionBucket()
		{
			// For example, 4 sessions falls in "3-5". Values of 1 or less report as "1".
			if (totalSessionsTaken <= 1)
				return "1";
			if (totalSessionsTaken <= 2)
				return "2";
			if (totalSessionsTaken <= 5)
				return "3-5";
			if (totalSessionsTaken <= 10)
				return "6-10";
			if (totalSessionsTaken <= 15)
				return "11-15";
			return "16+";
		}
		
		/// <summary>
		/// Times the taken bucket.
		/// </summary>
		/// <returns>
		/// The taken bucket.
		/// </returns>
		public string TimeTakenBucket()
		{
			DateTime currentTime = System.DateTime.Now;
			System.TimeSpan timeSinceLaunch = currentTime - startTime;
			double timeSincePlay = timeSinceLaunch.TotalMinutes;
			if (timeSincePlay <= 5)
				return "0-5min";
			if (timeSincePlay <= 10)
				return "5:01-10min";
			if (timeSincePlay <= 15)
				return "10:01-15min";
			if (timeSincePlay <= 20)
				return "15:01-20min";
			if (timeSincePlay <= 25)
				return "20:01-25min";
			return "25:01min+";
		}
		
		/// <summary>
		/// Totals the money spent bucket.
		/// </summary>
		/// <returns>
		/// The money spent bucket.
		/// </returns>
		public string TotalMoneySpentBucket()
		{
			if (totalMoneySpent <= 0)
				return "0";
			// Each limit is checked with <=, so a total of exactly 1.00 falls in "1-1.99", and an
			// amount from 0.99 to 1 lands there as well.
			if (totalMoneySpent <= 0.99f)
				return "0.99";
			if (totalMoneySpent <= 1.99f)
				return "1-1.99";
			if (totalMoneySpent <= 2.99f)
				return "2-2.99";
			if (totalMoneySpent <= 4.99f)
				return "3-4.99";
			if (totalMoneySpent <= 12.99f)
				return "5-12.99";
			if (totalMoneySpent <= 20)
				return "13-20";
			return "20+";
		}

		/// <summary>
		/// Hards the currency bucket.
		/// </summary>
		/// <returns>
		/// The currency bucket.
		/// </returns>
		/// <param name='hardCurrency'>
		/// Hard currency.
		/// </param>
		public string HardCurrencyBucket(int hardCurrency)
		{
			if (hardCurrency <= 10)
				return "0-10";
			if (hardCurrency <= 20)
				return "11-20";
			if (hardCurrency <= 30)
				return "21-30";
			if (hardCurrency <= 50)
				return "31-50";
			if (hardCurrency <= 100)
				return "51-100";
			if (hardCurrency <= 200)
				return "101-200";
			if (hardCurrency <= 500)
				return "201-500";
			if (hardCurrency <= 1500)
				return "501-1500";
			return "1501+";
		}

		/// <summary>
		/// Softs the currency bucket.
		/// </summary>
		/// <returns>
		/// The currency bucket.
		/// </returns>
		/// <param name='softCurrency'>
		/// Soft currency.
		/// </param>
		public string SoftCurrencyBucket(int softCurrency)
		{
			if (softCurrency <= 500)
				return "0-500";
			if (softCurrency <= 1000)
				return "501-1000";
			if (softCurrency <= 1500)
				return "1001-1500";
			if (softCurrency <= 2000)
				return "1501-2000";
			if (softCurrency <= 2500)
				return "2001-2500";
			if (softCurrency <= 3000)
				return "2501-3000";
			if (softCurrency <= 3500)
				return "3001-3500";
			if (softCurrency <= 4000)
				return "3501-4000";
			if (softCurrency <= 4500)
				return "4001-4500";
			if (softCurrency <= 5000)
				return "4501-5000";
			if (softCurrency <= 6000)
				return "5001-6000";
			if (softCurrency <= 7000)
				return "6001-7000";
			if (softCurrency <= 8000)
				return "7001-8000";
			if (softCurrency <= 9000)
				return "8001-9000";
			if (softCurrency <= 10000)
				return "9001-10000";
			return "10001+";
		}

		#endregion
	}

	/// <summary>
	/// The ghost waves analytics stats.
	/// </summary>
	class GhostWavesAnalyticsStats
	{
		/// <summary>
		/// The max bucket power ups.
		/// </summary>
		const int maxBucketPowerUps = 5;

		#region Bucket basic stats for analytics.

		/// <summary>
		/// Gets the power up bucket.
		/// </summary>
		/// <returns>
		/// The power up bucket.
		/// </returns>
		/// <param name='powerUpsUsed'>
		/// Power ups used.
		/// </param>
		public string GetPowerUpBucket(int powerUpsUsed)
		{
			if (powerUpsUsed >= maxBucketPowerUps)
			{
				return (maxBucketPowerUps + "+");
			}
			
			return powerUpsUsed.ToString();
		}

		/// <summary>
		/// Gets the time spent bucket.
		/// </summary>
		/// <returns>
		/// The time spent bucket.
		/// </returns>
		/// <param name='timeInMinutes'>
		/// Time in minutes.
		/// </param>
		public string GetTimeSpentBucket(int timeInMinutes)
		{
			// These limits are exclusive: 5 minutes is "5-9". From 120 minutes the buckets widen
			// to 20, and from 240 minutes to 30.
			if (timeInMinutes < 5)
			{
				return "0-4";
			}
			if (timeInMinutes < 10)
			{
				return "5-9";
			}
			if (timeInMinutes < 20)
			{
				return "10-19";
			}
			if (timeInMinutes < 30)
			{
				return "20-29";
			}
			if (timeInMinutes < 40)
			{
				return "30-39";
			}
			if (timeInMinutes < 50)
			{
				return "40-49";
			}
			if (timeInMinutes < 60)
			{
				return "50-59";
			}
			if (timeInMinutes < 70)
			{
				return "60-69";
			}
			if (timeInMinutes < 80)
			{
				return "70-79";
			}
			if (timeInMinutes < 90)
			{
				return "80-89";
			}
			if (timeInMinutes < 100)
			{
				return "90-99";
			}
			if (timeInMinutes < 110)
			{
				return "100-109";
			}
			if (timeInMinutes < 120)
			{
				return "110-119";
			}
			if (timeInMinutes < 140)
			{
				return "120-139";
			}
			if (timeInMinutes < 160)
			{
				return "140-159";
			}
			if (timeInMinutes < 180)
			{
				return "160-179";
			}
			if (timeInMinutes < 200)
			{
				return "180-199";
			}
			if (timeInMinutes < 220)
			{
				return "200-219";
			}
			if (timeInMinutes < 240)
			{
				return "220-239";
			}
			if (timeInMinutes < 270)
			{
				return "240-269";
			}
			if (timeInMinutes < 300)
			{
				return "270-299";
			}
			if (timeInMinutes < 330)
			{
				return "300-329";
			}
			if (timeInMinutes < 360)
			{
				return "330-359";
			}
			
			return "360+";
		}

		#endregion
	}

	/// <summary>
	/// The build type enum.
	/// </summary>
	private enum BuildTypeEnum
	{
		 Analytics = 0,
		 SandBox,
		 Production
	}

    #region member variables

    /// <summary>
    /// The build type.
    /// </summary>
    [SerializeField]
    private BuildTypeEnum buildType = BuildTypeEnum.Analytics;
	
	/// <summary>
	/// The current swrve identifier.
	/// </summary>
	private string currentSwrveId = null;
    private SwrveComponent swrveComponent = null;
    private PlayerStats playerStats = null;
    private static AnalyticsManager s_Instance = null;

    private BattleAnalyticsStats battleStats = new BattleAnalyticsStats();
    private TrapAnalyticsStats trapStats = new TrapAnalyticsStats();
    private SessionEndStats sessionStats = new SessionEndStats();
    private LevelAnalyticsStats levelStats = new LevelAnalyticsStats();
    private GhostWavesAnalyticsStats waveStats = new GhostWavesAnalyticsStats();

    #endregion

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static AnalyticsManager Instance
	{
		get
		{
			if (s_Instance == null)
				Debug.LogError("Trying to retrieve analytics manager before it is set up.");
			return s_Instance;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this is a production build.
	/// </summary>
	public bool isReleaseBuild
	{
		get
		{
			return (buildType == BuildTypeEnum.Production);
		}
	}

    #region Login/Close

	/// <summary>
	/// Swrves the login.
	/// </summary>
	private void SwrveLogin()
	{
		// The Flurry session starts on every call, including the early return below, and before
		// any Swrve id check.
		FlurryAndroid.onStartSession(FLURRY_ANDROID_KEY);
        if (currentSwrveId != null)
        {
            // A different id means another account is still open, so it is closed first. The same
            // id returns early, so the Flurry session above is started again while Swrve is not.
            if (!currentSwrveId.Equals(playerStats.SwrveID))
            {
                Debug.Log("There is already a swrve account signed in!!! You must close the session first!");
                SwrveClose();
            }
            else
            {
                Debug.Log("Attempt to log into swrve twice with the same id... Ignoring.");
                return;
            }
        }

		SwrveLogin(playerStats.SwrveID);
	}

	/// <summary>
	/// Swrves the login.
	/// </summary>
	/// <param name='swrveId'>
	/// Swrve identifier.
	/// </param>
	private void SwrveLogin(string swrveId)
	{
		currentSwrveId = swrveId;

		int gameID;
		string apiKey;
		
		if (buildType == BuildTypeEnum.Analytics)
		{
			gameID = SwrveAuthentication.AnalyticsGameID;
			apiKey = SwrveAuthentication.AnalyticsAPIKey;
		}
		else if (buildType == BuildTypeEnum.SandBox)
		{
			gameID = SwrveAuthentication.SandboxGameID;
			apiKey = SwrveAuthentication.SandboxAPIKey;
		}
		else
		{
			// Production builds always use the Android game id and key. The iOS credentials are
			// never chosen here.
			gameID = SwrveAuthentication.AndroidGameID;
			apiKey = SwrveAuthentication.AndroidAPIKey;
		}
		
		Initialize(gameID, apiKey, swrveId, SwrveAuthentication.PersonalKey, SwrveAuthentication.URLABTest);
	}

	/// <summary>
	/// Swrves the close.
	/// </summary>
	private void SwrveClose()
	{
		FlurryAndroid.onEndSession();
		
		if (currentSwrveId == null)
		{
			Debug.LogError("There is no active swrve user!!! Cannot close session.");
			return;
		}

		swrveComponent.Swrve_AddSessionEnd();
		swrveComponent.Swrve_PostEvents(currentSwrveId, playerStats.SwrveVersion);
		currentSwrveId = null;
	}

	#endregion

	#region Unity Overrides.

	/// <summary>
	/// Awake this instance.
	/// </summary>
    void Awake()
    {
        // Other objects can use Instance only after this Awake has run. Before that the getter
        // logs an error and returns null.
        s_Instance = this;

        BRATEVELEventManager.Instance.AddListener(PowerUpUsed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.AddListener(BattleEnded, BRATEVELEventDefines.BATTLE_DONE);
        BRATEVELEventManager.Instance.AddListener(TrapDone, BRATEVELEventDefines.TRAP_DONE);
		BRATEVELEventManager.Instance.AddListener(BattleSceneDone, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.AddListener(UpgradePurchased, BRATEVELEventDefines.UPGRADE_PURCHASED);
        BRATEVELEventManager.Instance.AddListener(CurrencyChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
		BRATEVELEventManager.Instance.AddListener(PremiumCurrencyChanged, BRATEVELEventDefines.PREMIUM_CURRENCY_CHANGED);
		BRATEVELEventManager.Instance.AddListener(HasLeveled, BRATEVELEventDefines.LEVELED_UP);
		BRATEVELEventManager.Instance.AddListener(EnRouteClicked, BRATEVELEventDefines.EN_ROUTE_CLICKED);
		BRATEVELEventManager.Instance.AddListener(EnRouteStarted, BRATEVELEventDefines.EN_ROUTE_STARTED);
		BRATEVELEventManager.Instance.AddListener(IAPPurchased, BRATEVELEventDefines.IAP_PURCHASED);
		BRATEVELEventManager.Instance.AddListener(FirstIAPPurchased, BRATEVELEventDefines.FIRST_IAP_PURCHASED);
		BRATEVELEventManager.Instance.AddListener(MoneySpent, BRATEVELEventDefines.MONEY_SPENT);

		BRATEVELEventManager.Instance.AddListener(UpgradeNoticeShown, BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
		BRATEVELEventManager.Instance.AddListener(UpgradeNoticeOK, BRATEVELEventDefines.UPGRADE_NOTICE_OK);
		BRATEVELEventManager.Instance.AddListener(UpgradeNoticeCancel, BRATEVELEventDefines.UPGRADE_NOTICE_CANCEL);

		BRATEVELEventManager.Instance.AddListener(WaveInfoPopupShown, BRATEVELEventDefines.WAVE_INFO_SHOWN);
		BRATEVELEventManager.Instance.AddListener(WaveInfoPopupOK, BRATEVELEventDefines.WAVE_INFO_OK);

		swrveComponent = gameObject.GetComponentInChildren<SwrveComponent>();

		// The level stats and any cached A/B config load in Awake, before Start logs in and may
		// replace the config with fresh data.
		levelStats.LoadStats();
		LoadCachedConfig();
    }

	/// <summary>
	/// Start this instance.
	/// </summary>
    void Start()
    {
        playerStats = PlayerStats.Instance;

        SwrveLogin();

		// The random user property is sent only once per install, guarded by a PlayerPrefs flag.
		// RandomRange returns a number from 1 to 100.
		if (!PlayerPrefs.HasKey(RANDOM_TEST_PROPERTY_KEY))
		{
			PlayerPrefs.SetString(RANDOM_TEST_PROPERTY_KEY, "true");
			
			// Now we'll add a random number user update event
			JSONObject userProperty = new JSONObject(JSONObject.Type.OBJECT);
			int randNum = NGUITools.RandomRange(1, 100);
			userProperty.AddField("RandNum", randNum.ToString());
			swrveComponent.Swrve_AddUserUpdateEvent(userProperty.ToString());
		}

        SetSwrveTimer();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
    void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(PowerUpUsed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.DetachListener(BattleEnded, BRATEVELEventDefines.BATTLE_DONE);
        BRATEVELEventManager.Instance.DetachListener(TrapDone, BRATEVELEventDefines.TRAP_DONE);
		BRATEVELEventManager.Instance.DetachListener(BattleSceneDone, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.DetachListener(UpgradePurchased, BRATEVELEventDefines.UPGRADE_PURCHASED);
        BRATEVELEventManager.Instance.DetachListener(CurrencyChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
		BRATEVELEventManager.Instance.DetachListener(PremiumCurrencyChanged, BRATEVELEventDefines.PREMIUM_CURRENCY_CHANGED);
		BRATEVELEventManager.Instance.DetachListener(HasLeveled, BRATEVELEventDefines.LEVELED_UP);
		BRATEVELEventManager.Instance.DetachListener(EnRouteClicked, BRATEVELEventDefines.EN_ROUTE_CLICKED);
		BRATEVELEventManager.Instance.DetachListener(EnRouteStarted, BRATEVELEventDefines.EN_ROUTE_STARTED);
		BRATEVELEventManager.Instance.DetachListener(IAPPurchased, BRATEVELEventDefines.IAP_PURCHASED);
		BRATEVELEventManager.Instance.DetachListener(FirstIAPPurchased, BRATEVELEventDefines.FIRST_IAP_PURCHASED);
		BRATEVELEventManager.Instance.DetachListener(MoneySpent, BRATEVELEventDefines.MONEY_SPENT);

		BRATEVELEventManager.Instance.DetachListener(UpgradeNoticeShown, BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
		BRATEVELEventManager.Instance.DetachListener(UpgradeNoticeOK, BRATEVELEventDefines.UPGRADE_NOTICE_OK);
		BRATEVELEventManager.Instance.DetachListener(UpgradeNoticeCancel, BRATEVELEventDefines.UPGRADE_NOTICE_CANCEL);

		BRATEVELEventManager.Instance.DetachListener(WaveInfoPopupShown, BRATEVELEventDefines.WAVE_INFO_SHOWN);
		BRATEVELEventManager.Instance.DetachListener(WaveInfoPopupOK, BRATEVELEventDefines.WAVE_INFO_OK);
    }

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name='pause'>
	/// If set to <c>true</c> pause.
	/// </param>
	private void OnApplicationPause(bool pause)
	{
        // Pause and resume events are ignored while no Swrve user is logged in, so session counts
        // and session-end events are only recorded for an active session.
        if (currentSwrveId == null)
            return;

        if (pause)
        {
			// The session count is incremented and saved before LogSessionEvents, because
			// LogSessionEvents resets the per-session stats.
			levelStats.totalSessionsTaken++;
			levelStats.SaveStats();
			LogSessionEvents();
			swrveComponent.Swrve_AddSessionEnd();
        }
        else
        {
			swrveComponent.Swrve_AddSessionStart();
			LogNumberOfSessionsEvent();
			LogUserProperties();
			
			// Send through deferred requests from swrve
			SwrveClose();
			SwrveLogin();
			
        }
        // This runs on both pause and resume. On resume it posts under the id just set again by
        // SwrveLogin.
        swrveComponent.Swrve_PostEvents(currentSwrveId, playerStats.SwrveVersion);
	}

	#endregion
		
    #region Screen visit events

	/// <summary>
	/// The parent screen.
	/// </summary>
	string parentScreen = "SplashPage";
	
	/// <summary>
	/// The grand parent screen.
	/// </summary>
	string grandParentScreen = "null";

	/// <summary>
	/// Screens the visit event.
	/// </summary>
	/// <param name='screenName'>
	/// Screen name.
	/// </param>
    public void ScreenVisitEvent(string screenName)
    {
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
        if (parentScreen != null)
        {
            payload.AddField("parent", parentScreen);
        }

        if (grandParentScreen != null)
        {
            payload.AddField("grandParent", grandParentScreen);
        }

        AddNamedEvent("UI.Flow." + screenName, payload);

        // The per-screen event is sent before "screen" is added, so only the combined
        // UI.Flow.Screens event carries the screen name.
        payload.AddField("screen", screenName);
        AddNamedEvent("UI.Flow.Screens", payload);

        // Shift the history after logging, so the next visit reports this screen as its parent.
        grandParentScreen = parentScreen;
        parentScreen = screenName;
    }

	#endregion

    #region Battle & Trap End Events
    private bool EnRouteClicked(object obj)
    {
        AddNamedEvent("Battle.EnRouteClicked");
        return false;
    }

    private bool EnRouteStarted(object obj)
    {
        AddNamedEvent("Battle.EnRouteStarted");
        return false;
    }

	/// <summary>
	/// Tutorials the event.
	/// </summary>
	/// <param name='tutorialStep'>
	/// Tutorial step.
	/// </param>
	/// <param name='tutorialDetail'>
	/// Tutorial detail.
	/// </param>
	public void TutorialEvent(int tutorialStep, string tutorialDetail)
	{
		AddNamedEvent("TutorialStep." + tutorialStep + "." + tutorialDetail);
	}

	/// <summary>
	/// Powers up used.
	/// </summary>
	/// <returns>
	/// The up used.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
    public bool PowerUpUsed(object obj)
    {
        int powerUpIndex = (int)obj;
        // The index must be one of keys 0 to 3 created by BattleAnalyticsStats. Any other value
        // throws KeyNotFoundException.
        battleStats.powerUpsUsed[powerUpIndex]++;
        return false;
    }

	/// <summary>
	/// Battles the ended.
	/// </summary>
	/// <returns>
	/// The ended.
	/// </returns>
	/// <param name='nothing'>
	/// Nothing.
	/// </param>
    public bool BattleEnded(object nothing)
    {
        battleStats.percentHPLeft = PlayerStats.Instance.HealthPercent;
        
		BattleResultData battleResultData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
        GhostStats ghostStats = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostStats>();
		string ghostName = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>().GetValueWithKey(BattleResultData.GHOST_NAME);
		int difficulty = DifficultyManager.Instance.GhostDifficulty;
		string gtype = ghostStats.GhostType.ToString();
		
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
		payload.AddField("ghostType", gtype);
		payload.AddField("ghostName", ghostName);
        payload.AddField("difficulty", difficulty);
		
        // HP above zero counts as a win. Only wins report the HP and time buckets.
        if (battleStats.percentHPLeft > 0)
        {
            payload.AddField("percentHPLeft", battleStats.GetPercentHPBucket());

            battleStats.timeToComplete = (int)battleResultData.TimeElapsed;
            payload.AddField("time", battleStats.GetTimeBucket());

            AddNamedEvent("Battle.win", payload);
        }
        else
        {
            AddNamedEvent("Battle.lose", payload);
        }

        if (battleStats.PowerUpUsed)
        {
			AddNamedEvent("Battle.powerupUsed");
        }
		
		// Log power up usage per battle
		JSONObject payloadPowerUps = new JSONObject(JSONObject.Type.OBJECT);
		// The loop bound 4 must match maxBucketPowerUps in BattleAnalyticsStats, which creates
		// keys 0 to 3. A higher bound would throw on a missing key.
		for (int i = 0; i < 4; i++)
		{
			payloadPowerUps.AddField(PowerUpEnum.POWERUP_EVENT_NAMES[i], battleStats.GetPowerUpBucket(battleStats.powerUpsUsed[i]));
		}
		
		payloadPowerUps.AddField("ghostName", ghostName);
		payloadPowerUps.AddField("ghostType", gtype);
		payloadPowerUps.AddField("ghostDifficulty", difficulty);

		// Log the amount of overheats that occurred
		int overheatCount = int.Parse(battleResultData.GetValueWithKey(BattleResultData.OVERHEAT_COUNT));
		string overheatCountString = overheatCount.ToString();
		// Counts above 15 are grouped together, so 16 is reported as "15+", and exactly 15 stays
		// "15".
		if (overheatCount > OVERHEAT_LIMIT)
		{
			overheatCountString = OVERHEAT_LIMIT + "+";
		}
		payloadPowerUps.AddField("GunOverheatCount", overheatCountString);
		
		AddNamedEvent("Battle.complete", payloadPowerUps);
		
        // The power-up counts are cleared after every battle, win or lose, so the counts apply to
        // one battle only.
        battleStats.Reset();
        return false;
    }

	/// <summary>
	/// Traps the done.
	/// </summary>
	/// <returns>
	/// The done.
	/// </returns>
	/// <param name='succeeded'>
	/// If set to <c>true</c> succeeded.
	/// </param>
    public bool TrapDone(object succeeded)
    {
        trapStats.trappingComplete = (bool)succeeded;
        if (trapStats.trappingComplete)
        {
            AddNamedEvent("Capture.win");
        }
        else
        {
            AddNamedEvent("Capture.lose");
        }
        return false;
    }

	/// <summary>
	/// Respond to TRANSITION_TO_POST_BATTLE.
	/// </summary>
	/// <returns>
	/// The scene done.
	/// </returns>
	/// <param name='nothing'>
	/// Nothing.
	/// </param>
	public bool BattleSceneDone(object nothing)
	{
		sessionStats.battlesFought++;
		return false;
	}
    #endregion

    #region Purchasing Upgrade

	/// <summary>
	/// Upgrades the purchased.
	/// </summary>
	/// <returns>
	/// The purchased.
	/// </returns>
	/// <param name='upgradeDetails'>
	/// Upgrade details.
	/// </param>
    public bool UpgradePurchased(object upgradeDetails)
    {
        sessionStats.upgradesPurchased++;

        string[] values = (string[]) upgradeDetails;
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
        payload.AddField("upgradeLevel", values[1]);

		//Add a count for the current item as well as the current total
		AddNamedEvent("PurchaseItem.Equipment." + values[0], payload);
		AddNamedEvent("PurchaseItem.Equipment");

        return false;
    }

    void LogSessionEvents()
    {
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
        payload.AddField("BattlesFought", sessionStats.GetBattlesBucket());
		payload.AddField("UpgradesPurchased", sessionStats.GetUpgradesBucket());
		payload.AddField("SessionLength", sessionStats.GetSessionLengthBucket());
        AddNamedEvent("SessionEnd", payload);

        sessionStats.Reset();
    }

    void LogNumberOfSessionsEvent()
    {
        // Logs only at multiples of 5, up to 30. For example, session 25 logs
        // SessionsCompleted.25, while 35 and 27 log nothing.
        if (playerStats.NumberOfSessions % sessionDiff == 0 && playerStats.NumberOfSessions <= sessionCutoff)
        {
            AddNamedEvent("SessionsCompleted." + playerStats.NumberOfSessions);
        }
    }
    #endregion    
	
    #region Player Currency Change Event Handling

	/// <summary>
	/// Currencies the changed.
	/// </summary>
	/// <returns>
	/// The changed.
	/// </returns>
	/// <param name='netCurrency'>
	/// Net currency.
	/// </param>
    public bool CurrencyChanged(object netCurrency)
    {
        int netValue = (int)netCurrency;
        // Only gains are added. Spending, a negative net value, does not lower the total.
        if (netValue > 0)
        {
			levelStats.totalSoftCurrencyObtained += netValue;
        }
		return false;
    }

	/// <summary>
	/// Events the premium currency changed.
	/// </summary>
	/// <returns>
	/// The premium currency changed.
	/// </returns>
	/// <param name='netCurrency'>
	/// Net currency.
	/// </param>
	public bool PremiumCurrencyChanged(object netCurrency)
	{
		int netValue = (int)netCurrency;
		if (netValue > 0)
		{
			levelStats.totalHardCurrencyObtained += netValue;
		}
		return false;
	}
	
	/// <summary>
	/// Iaps the purchased.
	/// </summary>
	/// <returns>
	/// The purchased.
	/// </returns>
	/// <param name='iAPPurchased'>
	/// I AP purchased.
	/// </param>
	private bool IAPPurchased(object iAPPurchased)
	{
		AddNamedEvent("IAP." + iAPPurchased);
		return false;
	}

    /// <summary>
    /// This event needs to be sent only once per session so dont call it from where Event is dispatched
    /// use CurrencyChanged Event
    /// </summary>
	public void AddBuyInEvent(CurrencyTypeEnum rewardCurrency, int rewardAmount, float localCost, string localCurrency)
	{
		// The cost is rounded to cents. For example, 4.994 becomes 4.99.
		swrveComponent.Swrve_AddBuyInEvent(String.Empty, rewardCurrency.ToString(), rewardAmount, Mathf.Round(localCost * 100) / 100, localCurrency); 
	}

    public void AddPurchaseEvent(string itemID, CurrencyTypeEnum currency, int itemCost, int itemQuantity)
    {
        swrveComponent.Swrve_AddPurchaseItemEvent(itemID, currency.ToString(), itemCost, itemQuantity);
    }

	/// <summary>
	/// Firsts the IAP purchased.
	/// </summary>
	/// <returns>
	/// The IAP purchased.
	/// </returns>
	/// <param name='iAPPurchased'>
	/// I AP purchased.
	/// </param>
	private bool FirstIAPPurchased(object iAPPurchased)
	{
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
        payload.AddField("busterBuckID", iAPPurchased.ToString());
        AddNamedEvent("IAP.BusterBucks.FirstIAP", payload);
        return false;
	}

	/// <summary>
	/// Monies the spent.
	/// </summary>
	/// <returns>
	/// The spent.
	/// </returns>
	/// <param name='moneySpent'>
	/// Money spent.
	/// </param>
	private bool MoneySpent(object moneySpent)
	{
		// float.Parse uses the current culture and throws on text that is not numeric.
		levelStats.totalMoneySpent += float.Parse((string)moneySpent);
		return false;
	}
	
	/// <summary>
	/// Upgrades the notice shown.
	/// </summary>
	/// <returns>
	/// The notice shown.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool UpgradeNoticeShown(object obj)
	{
		AddNamedEvent(BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
		return false;
	}

	/// <summary>
	/// Upgrades the notice O.
	/// </summary>
	/// <returns>
	/// The notice O.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool UpgradeNoticeOK(object obj)
	{
		AddNamedEvent(BRATEVELEventDefines.UPGRADE_NOTICE_OK);
		return false;
	}

	/// <summary>
	/// Upgrades the notice cancel.
	/// </summary>
	/// <returns>
	/// The notice cancel.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool UpgradeNoticeCancel(object obj)
	{
		AddNamedEvent(BRATEVELEventDefines.UPGRADE_NOTICE_CANCEL);
		return false;
	}

	/// <summary>
	/// Wavesscendia info popup OK.
	/// </summary>
	/// <returns>
	/// The info popup O.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool WaveInfoPopupOK(object obj)
	{
		AddNamedEvent(BRATEVELEventDefines.WAVE_INFO_OK);
		return false;
	}

	/// <summary>
	/// Wavesscendia info popup shown.
	/// </summary>
	/// <returns>
	/// The info popup shown.
	/// </returns>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private bool WaveInfoPopupShown(object obj)
	{
		AddNamedEvent(BRATEVELEventDefines.WAVE_INFO_SHOWN);
		return false;
	}

	#endregion
		
    #region Ghost Event Handling

	/// <summary>
	/// Hases the leveled.
	/// </summary>
	/// <returns>
	/// The leveled.
	/// </returns>
	/// <param name='level'>
	/// Level.
	/// </param>
	public bool HasLeveled(object level)
	{
		AddNamedEvent("Level.Up");

		// Add level analytics data
		JSONObject levelData = new JSONObject(JSONObject.Type.OBJECT);
		levelData.AddField("TotalSessionsTaken", levelStats.SessionBucket());
		levelData.AddField("TotalTimeTaken", levelStats.TimeTakenBucket());
		levelData.AddField("TotalMoneySpent", levelStats.TotalMoneySpentBucket());
		levelData.AddField("TotalHardCurrencyObtained", levelStats.HardCurrencyBucket(levelStats.totalHardCurrencyObtained));
		levelData.AddField("TotalSoftCurrencyObtained", levelStats.SoftCurrencyBucket(levelStats.totalSoftCurrencyObtained));
		levelData.AddField("CurrentHardCurrency", levelStats.HardCurrencyBucket(playerStats.PremiumCurrency));
		levelData.AddField("CurrentSoftCurrency", levelStats.SoftCurrencyBucket(playerStats.Currency));

		// Log the level up event
		AddNamedEvent("Level." + (int)level, levelData);
		// The level stats restart after each level-up, so the next Level event covers only the
		// time since this one.
		levelStats.Reset();
		
		return false;
	}

	#endregion 

	#region Wavescendia Event Handling

	/// <summary>
	/// Logs the just completed wave events.
	/// </summary>
	public void LogJustCompletedWaveEvents()
	{
		// Wave played event
		JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
		GhostWave wave = GhostWaveManager.Instance.JustCompletedWave;
		payload.AddField(GBAnalyticsDefines.EP_MIN_PLAYED, waveStats.GetTimeSpentBucket(wave.TimeSpentInWave));
		// The upgrade slots are in UpgradeNamesEnum's order. The level is reduced by one, so the
		// base level reports 0.
		payload.AddField(GBAnalyticsDefines.EP_ARMOUR_LEVEL, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.Armor].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.EP_GUNNOZZLE_LEVEL, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.GunNozzle].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.EP_TRAP_LEVEL, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.Trap].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.EP_PROTONPACK_LEVEL, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.ProtonPack].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.EP_BOMBS_USED, waveStats.GetPowerUpBucket(wave.ProtonBombsUsed));
		payload.AddField(GBAnalyticsDefines.EP_STASIS_USED, waveStats.GetPowerUpBucket(wave.StasisBeamsUsed));

		AddNamedEvent("Wave." + GhostWaveManager.Instance.JustCompletedWaveIndex, payload);
	}

	#endregion

	#region Community Event Handling

	public void LogCommunityEvent(string eventName)
	{
		AddNamedEvent("Community." + eventName);
	}

    #endregion

    #region User Profile Logging.

	/// <summary>
	/// Logs the user properties.
	/// </summary>
    public void LogUserProperties()
    {
        JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
        payload.AddField(GBAnalyticsDefines.UP_TOTAL_SESSIONS, playerStats.NumberOfSessions);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_MONEY_SPENT, playerStats.TotalMoneySpent);
        // The time spent in game is divided by 60. An int value is floored, for example 150
        // becomes 2.
        payload.AddField(GBAnalyticsDefines.UP_TOTAL_TIME_PLAYED, playerStats.TimeSpentInGame / 60);
        payload.AddField(GBAnalyticsDefines.UP_FIRST_LAUNCH_DAY, playerStats.StartTime.Day);
        payload.AddField(GBAnalyticsDefines.UP_FIRST_LAUNCH_MONTH, playerStats.StartTime.Month);
        payload.AddField(GBAnalyticsDefines.UP_FIRST_LAUNCH_YEAR, playerStats.StartTime.Year);
        payload.AddField(GBAnalyticsDefines.UP_PLAYER_LEVEL, MissionController.Instance.PlayerLevel.LevelNumber);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_GHOST_FOUGHT, playerStats.GhostsFought);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_GHOST_DEFEATED, playerStats.GhostsCaptured);
        payload.AddField(GBAnalyticsDefines.UP_MISSIONS_COMPLETED, MissionController.Instance.CompletedMissions);
        payload.AddField(GBAnalyticsDefines.UP_TOTAL_BB_EARNED, playerStats.TotalPremiumCurrencyEarned);
        payload.AddField(GBAnalyticsDefines.UP_TOTAL_PC_EARNED, playerStats.TotalCurrencyEarned);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_ARMOUR_PURCHASED, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.Armor].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_GUNNOZZLE_PURCHASED, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.GunNozzle].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_TRAP_PURCHASED, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.Trap].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_PROTONPACK_PURCHASED, playerStats.PlayerUpgrades.upgradeLevels[(int)UpgradeNamesEnum.ProtonPack].currentLevel - 1);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_UPGADENOTICES_BEFORE_OK, playerStats.NumberOfUpgradeNoticesBeforeFirstOK);
		payload.AddField(GBAnalyticsDefines.UP_TOTAL_EQUIPMENT_UPGADENOTICES_SHOWN, playerStats.TotalNumberOfUpgradeNoticesShown);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_FOUGHT_TELEPORTER, playerStats.GhostTypesFoughtTracker[GhostType.Teleporter]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_FOUGHT_TANK, playerStats.GhostTypesFoughtTracker[GhostType.Tank]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_FOUGHT_EVADER, playerStats.GhostTypesFoughtTracker[GhostType.Evader]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_FOUGHT_STAYPUFT, playerStats.GhostTypesFoughtTracker[GhostType.StayPuft]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_DEFEATED_TELEPORTER, playerStats.GhostTypesDefeatedTracker[GhostType.Teleporter]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_DEFEATED_TANK, playerStats.GhostTypesDefeatedTracker[GhostType.Tank]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_DEFEATED_EVADER, playerStats.GhostTypesDefeatedTracker[GhostType.Evader]);
		payload.AddField(GBAnalyticsDefines.UP_GHOST_DEFEATED_STAYPUFT, playerStats.GhostTypesDefeatedTracker[GhostType.StayPuft]);
		payload.AddField(GBAnalyticsDefines.UP_COMMUNITY_FACEBOOK, playerStats.SocialMediaBonusButtonClickCount[PlayerStats.SocialMediaBonuses.FACEBOOK]);
		payload.AddField(GBAnalyticsDefines.UP_COMMUNITY_TWITTER, playerStats.SocialMediaBonusButtonClickCount[PlayerStats.SocialMediaBonuses.TWITTER]);
		payload.AddField(GBAnalyticsDefines.UP_COMMUNITY_YOUTUBE, playerStats.SocialMediaBonusButtonClickCount[PlayerStats.SocialMediaBonuses.YOUTUBE]);
		payload.AddField(GBAnalyticsDefines.UP_FEATURE_GALLERY, playerStats.TotalGalleryButtonClicks);
		payload.AddField(GBAnalyticsDefines.UP_APPLICATION_HACKED, playerStats.IsApplicationHacked);
		payload.AddField(GBAnalyticsDefines.UP_WAVE_REACHED, GhostWaveManager.Instance.CurrentWaveIndex);

        swrveComponent.Swrve_AddUserUpdateEvent(payload.ToString());
    }

    #endregion
    
	/// <summary>
	/// Sends the events.
	/// </summary>
	public void SendEvents()
	{
		// Adding null test here, seeing a crash in the wild
        if (currentSwrveId != null)
        {
			swrveComponent.Swrve_PostEvents(currentSwrveId, playerStats.SwrveVersion);
		}
	}

    #region timer setup
    void SetSwrveTimer()
    {
        StartCoroutine(StartEventsTimer());
    }

    public IEnumerator StartEventsTimer()
    {
        // Pending events are posted about every 30 real-time seconds, and the check runs once per
        // frame. Real time is used so that timeScale changes do not affect it.
        float timeInterval = Time.realtimeSinceStartup;
        while (true)
        {
            if (Time.realtimeSinceStartup - timeInterval >= 30.0f)
            {
                SendEvents();
                timeInterval = Time.realtimeSinceStartup;
            }
            yield return null;
        }
    }

    #endregion

    #region event send common functions
    private void AddNamedEvent(string name)
    {
        swrveComponent.Swrve_AddNamedEvent(name, "{}");
        FlurryAndroid.logEvent(name);
    }

    private void AddNamedEvent(string name, JSONObject payload)
    {
        string jsonPayload = payload.ToString();
        // A null or empty payload string is sent to Swrve as "{}".
        if (!string.IsNullOrEmpty(jsonPayload))
        {
            swrveComponent.Swrve_AddNamedEvent(name, jsonPayload);
        }
        else
        {
            swrveComponent.Swrve_AddNamedEvent(name, "{}");
        }
		
		FlurryAndroid.logEvent(name, payload.ToDictionary());
    }

    #endregion

	// ********************************
	// AB TESTING (START)
	// ********************************	

	#region ab test stuff

	private static bool isFetchingABParams = false;

	/// <summary>
	/// The event that must be used by those who need to be notified
	/// for when the items' configuration have been updated.
	/// </summary>
	public static event ItemUpdatedDelegate ItemsConfigurationUpdated = () => {};

	/// <summary>
	/// The item updated delegate.
	/// </summary>
	public delegate void ItemUpdatedDelegate();
	
	/// <summary>
	/// The swrve resources.
	/// </summary>
	static Dictionary<string, JSONObject> swrveResources = new Dictionary<string, JSONObject>();
	
	/// <summary>
	/// Gets the item parameters.
	/// </summary>
	/// <returns>
	/// The item parameters.
	/// </returns>
	/// <param name='itemId'>
	/// Item identifier.
	/// </param>
	public static JSONObject GetItemParams(string itemId)
	{
		// Returns null for an unknown itemId or before any resources have been loaded.
		JSONObject dataObj = null;
		
		// Attempt to get the data for the item
		swrveResources.TryGetValue(itemId, out dataObj);
		return dataObj;
	}
	
	/// <summary>
	/// Parses the resources.
	/// </summary>
	/// <param name='resources'>
	/// Resources.
	/// </param>
	private static void ParseResources(JSONObject resources)
	{
		// Only an array of objects is accepted. Each one is stored under its string uid.
		if (resources == null || resources.type != JSONObject.Type.ARRAY)
		{
			Debug.LogError("Could not parse resource data, unexpected format!");
			return;
		}
		
		foreach (JSONObject elem in resources.list)
		{
			JSONObject uid = elem.GetField("uid");
			if (uid == null || uid.type != JSONObject.Type.STRING || System.String.IsNullOrEmpty(JSONObject.GetString(uid)))
			{
				Debug.LogWarning("Bad item, no property 'uid' in " + elem.print());
				continue;
			}
			
			// If a uid appears more than once, the later entry replaces the earlier one. Entries
			// from an earlier parse are never removed.
			swrveResources[JSONObject.GetString(uid)] = elem;
		}
	}
	
	/// <summary>
	/// Loads the cached config.
	/// </summary>
	public static void LoadCachedConfig()
	{
		// A missing or empty cache leaves swrveResources as it is, so GetItemParams returns null
		// until a fetch succeeds.
		string rawJson = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(CACHED_CONFIG_KEY, null);
		if (System.String.IsNullOrEmpty(rawJson))
		{
			return;
		}
		
		JSONObject cachedResources = new JSONObject(rawJson);
		ParseResources(cachedResources);
	}
	
	/// <summary>
	/// Initialize the specified gameId, apiKey, userId, personalKey and abURL.
	/// </summary>
	/// <param name='gameId'>
	/// Game identifier.
	/// </param>
	/// <param name='apiKey'>
	/// API key.
	/// </param>
	/// <param name='userId'>
	/// User identifier.
	/// </param>
	/// <param name='personalKey'>
	/// Personal key.
	/// </param>
	/// <param name='abURL'>
	/// AB UR.
	/// </param>
	public void Initialize(int gameId, string apiKey, string userId, string personalKey, string abURL)
	{
		swrveComponent.gameId = gameId;
		swrveComponent.apiKey = apiKey;
		swrveComponent.abTestServer = abURL;
		swrveComponent.Swrve_AddSessionStart();

		// The static flag allows only one A/B fetch at a time, across every login. Each exit path
		// of the coroutine clears it.
		if (!isFetchingABParams)
		{
			isFetchingABParams = true;
			StartCoroutine(GetAllResourcesWithABTests());
		}
	}
	
	/// <summary>
	/// Gets all the resources for the passed in userId.
	/// Returns null if unsuccessful.
	/// </summary>
	/// <returns>
	/// The all resources with A/B tests.
	/// </returns>
	private IEnumerator GetAllResourcesWithABTests()
	{
		string swrveURLRequest = null;
		// When the start time has a binary value of zero, the joined parameter is left out of the
		// request.
		if (playerStats.StartTime.ToBinary() == 0)
		{
			swrveURLRequest = string.Format("{0}?api_key={1}&user={2}",
					URLABTestResources,
					swrveComponent.apiKey,
					currentSwrveId);
		}
		else
		{
			// Milliseconds since 1970-01-01 taken from the local DateTime, with no time zone
			// conversion. For example, 1970-01-02 00:00 gives joined=86400000.
			System.TimeSpan ts = playerStats.StartTime - new System.DateTime(1970, 1, 1);
			swrveURLRequest = string.Format("{0}?api_key={1}&user={2}&joined={3}",
					URLABTestResources,
					swrveComponent.apiKey,
					currentSwrveId,
					(long)ts.TotalMilliseconds);
		}
		
		// Make a WWW request for the URL
		WWW itemRequest = new WWW(swrveURLRequest);
		
		// Wait until it's done
		yield return itemRequest;
		
		if (itemRequest.error != null)
		{
			Debug.LogWarning("Error attempting to fetch Swrve A/B Resource data.");
			isFetchingABParams = false;
			yield break;
		}
		
		// This check rejects only a null parse. A non-array result is still cached, and is then
		// rejected by ParseResources.
		JSONObject resources = new JSONObject(itemRequest.text);
		if (resources == null || resources.type == JSONObject.Type.NULL)
		{
			Debug.LogError("Bad A/B resource data from swrve!");
			isFetchingABParams = false;
			yield break;
		}
		
		// The raw response is cached only after it parses to a non-null value, and
		// LoadCachedConfig reads it back on the next Awake.
		BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(CACHED_CONFIG_KEY, itemRequest.text);
		
		// Parse all the resource data in there, and cache it locally for easy access
		ParseResources(resources);

		// Notify everyone who is listening for the item update
		ItemsConfigurationUpdated();

		isFetchingABParams = false;
	}
	
	#endregion
	
	// ********************************
	// AB TESTING (END)
	// ********************************	
}
