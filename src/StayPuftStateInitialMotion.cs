/*
 * Intro motion state: each frame it places the ghost on a circle around the camera, angled by the
 * camera's tilt from the down vector. Once calibration is allowed and the calibration collider
 * touches the ghost, it runs the portal sequence and then hands over to the main state.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The initial motion state for Stay Puft.
/// </summary>
public class StayPuftStateInitialMotion : StayPuftState
{
	private Vector3 downVectorIOS = new Vector3(0.0f, 0.0f, 1.0f);
	private Vector3 downVectorAndroid = new Vector3(0.0f, -1.0f, 0.0f);
	
	private CalibrationCollider calibrationCollider;
	private Vector3 initialGhostPosition;
	private Camera mainCamera;
	private Vector3 downVector;
	private bool startedPortal;
	private MainScene mainScene;

	private bool calibrationEnabled;
	private float motionRadius = 80.0f;


    #region Initialization and Destruction
    public StayPuftStateInitialMotion(FSM owner, StayPuftBattleAI ghostAI)
        : base(owner, ghostAI)
	{

		downVector = downVectorAndroid;

		calibrationEnabled = false;
        // The 0.5 s calibration delay starts when the state is constructed, not when it is
        // entered.
        ghostAI.StartCoroutine(EnableCalibration());

        GameObject mainSceneGO = GameObject.FindGameObjectWithTag(GOTagDefines.MAIN_SCENE);
        mainScene = mainSceneGO.GetComponent<MainScene>();

        GameObject calibrationColliderGO = GameObject.FindGameObjectWithTag(GOTagDefines.CALIBRATION_COLLIDER_TAG);
        calibrationCollider = calibrationColliderGO.GetComponentInChildren<CalibrationCollider>();
		mainCamera = Camera.main;
	}

	public override void OnEnter()
	{
		initialGhostPosition = ghostAI.transform.localPosition;
		// The ghost's starting local z becomes the circle radius, replacing the 80 default.
		motionRadius = initialGhostPosition.z;
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);
		ghostAI.transform.localPosition = ChangeDestination();
	}

	public override void OnExit()
	{
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.ANIMATE_GUN_IN);
	}
    #endregion

    #region Update
	public override void Update()
	{
        animManager.PlayIdle();
		ghostAI.transform.localPosition = ChangeDestination();
		// startedPortal makes the portal sequence start only once, even though the collider can
		// report contact on many frames.
		if (!startedPortal && calibrationCollider.IsCollidingWithGhost && calibrationEnabled)
		{
			startedPortal = true;        
			calibrationCollider.Deactivate();        
            ghostAI.StartCoroutine(PortalStayPuft());        
		}
	}

    #endregion
	private IEnumerator EnableCalibration()
	{
		yield return new WaitForSeconds(0.5f);
		calibrationEnabled = true;
	}

    /// <summary>
    /// Order: optional portal effect on, portal sound, 0.5 s wait, sprite event, 0.1 s wait, model
    /// shown, portal effect off, then the switch to the main state.
    /// </summary>
    private IEnumerator PortalStayPuft()
    {
        if (ghostStats.PortallingConfig.PortalsDuringIntro)
        {
            mainScene.EnablePortal(true);
        }
		
		ghostAI.BattleAudioManager.PlayAudio(AudioManager.PORTAL_OPEN);
		yield return new WaitForSeconds(0.5f);
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.ENABLE_STAY_PUFT_PORTAL_SPRITE);

		yield return new WaitForSeconds(0.1f);
		ghostAI.HideModel(false);
		
        if (ghostStats.PortallingConfig.PortalsDuringIntro)
        {
            mainScene.EnablePortal(false);
        }
        ownerFSM.ChangeState(typeof(StayPuftStateMain));
    }

	private Vector3 ChangeDestination()
	{
		float cosAngle = Vector3.Dot(mainCamera.transform.forward, downVector);
		Vector3 crossVector = Vector3.Cross(mainCamera.transform.forward, downVector);
		
		float angle = 0;

		// Only dot products strictly between -1 and 1 go through Acos; at ±1 or beyond, angle
		// stays 0. The sign of the cross product's z picks the tilt direction.
		if(Mathf.Abs(cosAngle) < 1.0f)
		{
			angle = Mathf.Sign(crossVector.z) * Mathf.Acos(cosAngle);
		}
		
		// get camera raw vectors.
		Vector3 cameraForward = mainCamera.transform.forward;
		Vector3 cameraRight = mainCamera.transform.right;

		// If |angle| equals HalfPI, projAngle is 0 and the ghost sits motionRadius straight along
		// camera forward.
		float projAngle = Utils.HalfPI - Mathf.Abs(angle);
		
		if( projAngle * Mathf.Rad2Deg > 170.0f )
		{
			projAngle = Mathf.PI - projAngle;
		}
		
		// compute stay puft new position by adding forward(z) and heading(x) components 
		// of camera raw vector on a circumference 'motionRadius' distance away from camera.
		Vector3 newGhostPosition = motionRadius * Mathf.Cos(projAngle) * cameraForward + 
									motionRadius * Mathf.Sin(projAngle) * Vector3.Cross(cameraForward, cameraRight);
		
		// Camera forward crossed with camera right is the camera's up, so the point lies in the
		// camera's forward-up plane at distance motionRadius.
		return newGhostPosition;
	}
}
