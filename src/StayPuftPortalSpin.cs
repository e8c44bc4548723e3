using UnityEngine;

/// <summary>
/// Helper used for Stay Puft Portal Spin
/// </summary>
public class StayPuftPortalSpin : MonoBehaviour {

	#region Private Members

	private Transform portal1Transform;	

	#endregion

	#region Inspectable Members
       
    [SerializeField]	
	private string portalName = "Portal1";

    [SerializeField]	
	private float portal1Speed = 5.0f;

	#endregion


	#region Private Members

	private Vector3 newPortal1Rotation = Vector3.zero;
	
	#endregion


	#region Unity Lifecycle

	/// <summary>
	/// The portal is looked up by name once, so an object named portalName must exist when Start
	/// runs.
	/// </summary>
	void Start () {
		
		portal1Transform = GameObject.Find(portalName).transform;
	}

	void Update () {

		// animate current rotation along the Z axis
		newPortal1Rotation = portal1Transform.rotation.eulerAngles;
		// Speed is in degrees per second; at 5 the portal turns 5 degrees per second whatever the
		// frame rate.
		newPortal1Rotation.z += portal1Speed * Time.deltaTime;
		
		// update rotation values for the portal.
		portal1Transform.rotation = Quaternion.Euler(newPortal1Rotation);
	}

	#endregion
}
