using UnityEngine;

/// <summary>
/// Classifies the device by the app memory limit returned from a Java static method and lowers
/// Unity's quality settings on weak devices. The limit is replaced only when the call returns a
/// string that parses as a long. IsLastGen and IsLowestEnd compare it with 63 and 50, so their
/// answers reflect the device only after this Start has run.
/// </summary>
public class QualitySettingsManager : MonoBehaviour 
{
	private static QualitySettingsManager instance;
	
	private float widthSHD = 1280.0f;
	
	private long lastGenMaxMemoryAndoid = 63;
	private long lowestEndMaxMemoryAndroid = 50;
	/// <summary>
	/// With this default of 64, neither IsLastGen nor IsLowestEnd is true.
	/// </summary>
	private long androidDeviceTotalMemory = 64;
	
	public static QualitySettingsManager Instance
	{
		get
		{
			return instance;	
		}
	}
	
	void Awake () 
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		if (IsAndroid())
		{
			// The local frame holds the JNI references made by the call below and is popped with
			// no result to keep.
			AndroidJNI.PushLocalFrame(32);
			AndroidJavaClass gameActivity = new AndroidJavaClass("com.bratevel.ghostbusters.GhostbustersUnityActivity");
			string appMaxMemory = gameActivity.CallStatic<string>("getMaxAppMemory");
			if (appMaxMemory != null)
			{
				long androidMaxMemory = 0;
				if (long.TryParse(appMaxMemory, out androidMaxMemory))
				{
					androidDeviceTotalMemory = androidMaxMemory;
				}
			}
			AndroidJNI.PopLocalFrame(System.IntPtr.Zero);
			Debug.Log("Total Android app memory  " + androidDeviceTotalMemory + " MB");
		}
		
		// This check runs after the memory query above, so it sees the device's memory.
		if (IsLastGen())
		{
			Debug.LogWarning("Changing qualty level");
			// Level 0 is the first entry in the project's quality list. One-bone skinning and
			// lodBias 0.3 make lower LODs apply sooner.
			UnityEngine.QualitySettings.SetQualityLevel(0);
			QualitySettings.blendWeights = BlendWeights.OneBone;
			QualitySettings.lodBias = 0.3f;
		}
	}
		
	public bool IsAndroid()
	{
		return true;
	}
	
	public bool IsLastGen()
	{
		return androidDeviceTotalMemory < lastGenMaxMemoryAndoid;
	}
	
	public bool IsLowestEnd()
	{
		// Every value under 50 is also under 63, so a device at 48 is both lowest end and last
		// gen.
		return androidDeviceTotalMemory < lowestEndMaxMemoryAndroid;
	}
	
	public bool IsSuperHD()
	{
		return false;
	}
	
	public bool IsIPad()
	{
		return false;
	}
}
