using UnityEngine;
/// <summary>
/// 
/// file:			GravityController.cs
/// 
/// notes:		This class is concerned with setting the game gravity depending on the state of the calibration.
///             Before calibration the gravity is set for the main screen and allows the ghost to ignore it and
///             bounce around the room, independent of the player movements.  Once calibration is complete, 
///             the game gravity is translated to the coordinates of the 3D world in the battle, to create the
///             effect of the ghost not being able to get out of the confinement regardless of the player movements.
/// 
/// </summary>
public class GravityController : MonoBehaviour {
	
	[SerializeField] private Vector3 introGravity = new Vector3(0, -9.81f, 0);
	/// <summary>
	/// During battle, gravity points along positive z at 13 instead of downward.
	/// </summary>
	[SerializeField] private Vector3 battleGravity = new Vector3(0, 0, 13f);

    /* Initialize GravityController instance */
	void Start() {
		BRATEVELEventManager.Instance.AddListener( Recalibration, BRATEVELEventDefines.RECALIBRATION);
		// Gravity is global physics state, so the intro value is set at start and restored on
		// destroy so it does not carry into other scenes.
		Physics.gravity = introGravity;		
	}
	
    /* Clear GravityController instance */
	void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener( Recalibration, BRATEVELEventDefines.RECALIBRATION);	
		Physics.gravity = introGravity;	
	}
	
    /// <summary>
    /// Notify that the calibration is done and change the world gravity direction to prevent the ghost
    /// to escape the battle area.
    /// </summary>
    /// <param name="recalibration">
    /// Recalibration <see cref="System.Object"/>
    /// </param>
	bool Recalibration( object recalibration ) {
		// Every recalibration event sets battle gravity; nothing here sets the intro value back
		// until this object is destroyed.
		Physics.gravity = battleGravity;
		return false;
	}
}/* end class GravityController */
