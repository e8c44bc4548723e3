using UnityEngine;

/// <summary>
/// Turns the device's motion sensors into the game's landscape frame (landscape left: home button
/// on the right, screen up along the device's +x). Lives on the persistent managers object.
/// </summary>
public class InputTransformer : MonoBehaviour {
	
	private static InputTransformer instance;
	
	// The gyroscope reports the device's attitude in a right-handed frame with z up, x east and y
	// north, for the device's portrait axes (x right, y to the top edge, z out of the screen). The
	// camera's rotation is
	//     Euler(90, 0, 0) * (x, y, -z, -w) * Euler(0, 0, -90)
	// where (x, y, -z, -w) mirrors the attitude into the engine's left-handed axes, Euler(90, 0, 0)
	// stands the reference frame up (its z becomes the world's up, its y the world's forward), and
	// Euler(0, 0, -90) turns the portrait axes into the landscape screen's. A device held upright in
	// landscape with its back camera facing north (attitude Euler(90, 0, 90)) then gives the
	// identity; lying flat, screen up (attitude identity), the camera looks straight down.
	private static readonly Quaternion referenceToWorld = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
	private static readonly Quaternion portraitToLandscape = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
	
	public static InputTransformer Instance {
		get { return instance; }
	}
	
	private void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// The camera rotation for the device's attitude (see above).
	/// </summary>
	public Quaternion GetGyroscopeData() {
		Quaternion mirrored = Input.gyro.attitude;
		mirrored.z = -mirrored.z;
		mirrored.w = -mirrored.w;
		return referenceToWorld * mirrored * portraitToLandscape;
	}
	
	/// <summary>
	/// Acceleration in g along the landscape screen's axes: x to the screen's right (the device's
	/// -y), y to its top (the device's +x), z out of the screen.
	/// </summary>
	public Vector3 GetAccelerometerData() {
		Vector3 acceleration = Input.acceleration;
		return new Vector3(-acceleration.y, acceleration.x, acceleration.z);
	}
}
