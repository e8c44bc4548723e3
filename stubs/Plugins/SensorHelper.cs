// Stand-in for the GyroDroid-style Android sensor plug-in (its static API): the rotation itself comes from the
// engine stand-in's Input.gyro, so ActivateRotation only prints one line.
using System;

public class SensorHelper {
	public static void ActivateRotation() {
		Console.WriteLine("SensorHelper: ActivateRotation");
	}
}
