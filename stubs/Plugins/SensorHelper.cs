// Stand-in for the GyroDroid-style Android sensor plug-in (its static API): the rotation itself comes from the
// engine stand-in's Input.gyro, so ActivateRotation only prints one line and notes the call (test-only field).
using System;

public class SensorHelper {
	// Test-only: whether ActivateRotation was called.
	public static bool RotationActivated;

	public static void ActivateRotation() {
		RotationActivated = true;
		Console.WriteLine("SensorHelper: ActivateRotation");
	}
}
