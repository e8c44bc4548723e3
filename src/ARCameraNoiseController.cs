using UnityEngine;

/// <summary>
/// Controls the Noise Settings. Attach to an AR camera
/// </summary>
public class ARCameraNoiseController : MonoBehaviour {
	
	[SerializeField]
	private ControlPointNoise noise;
	
	/// <summary>
	/// Lets subclasses reach the serialized noise component.
	/// </summary>
	protected ControlPointNoise Noise {
		get {return noise;}
	}
	
	public void EnableNoise(bool isEnabled){
		noise.enabled = isEnabled;
	}
}
