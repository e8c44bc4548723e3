using UnityEngine;

/// <summary>
/// Swaps NGUI atlases for Super-HD ones per scene. Its prefab is only created on Super-HD devices;
/// without an instance every Call does nothing.
/// </summary>
public class NGUIAtlasReplacementManager : MonoBehaviour {
	
	private static NGUIAtlasReplacementManager instance;
	
	private void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// Runs the load or unload routine of that name on the instance, when there is one.
	/// </summary>
	public static void Call(string functionName) {
		if (instance != null) {
			instance.StartCoroutine(functionName);
		}
	}
}
