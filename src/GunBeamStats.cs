/*
 * Holds the gun's tuning values as inspector fields exposed through read-only getters. The
 * trapping state in GunBeamManager reads ZoomTransitionSpeed to pace its zoom moves.
 */
using UnityEngine;

public class GunBeamStats : MonoBehaviour {
	[SerializeField]
	float angleFactorX = 67.5f;
	
	[SerializeField]
	float angleFactorY = 67.5f;
	
	/// <summary>
	/// The defaults put the X range at 330 to 340, written in 0 to 360 form, and the Y range at -31
	/// to 31.
	/// </summary>
	[SerializeField]
	float maxGunRotationX = 340f;
	
	[SerializeField]
	float minGunRotationX = 330f;
	
	[SerializeField]
	float maxGunRotationY = 31f;
	
	[SerializeField]
	float minGunRotationY = -31f;
	
	[SerializeField]
	float zoomTransitionSpeed = 0.2f;
	
	#region Getters
	public float AngleFactorX {
		get { return angleFactorX; }
	}

	public float AngleFactorY {
		get { return angleFactorY; }
	}

	public float MaxGunRotationX {
		get { return maxGunRotationX; }
	}

	public float MaxGunRotationY {
		get { return maxGunRotationY; }
	}

	public float MinGunRotationX {
		get { return minGunRotationX; }
	}

	public float MinGunRotationY {
		get { return minGunRotationY; }
	}

	public float ZoomTransitionSpeed {
		get { return zoomTransitionSpeed; }
	}
	#endregion
}
