/*
 * Moves the ghost to the trap point before trapping. When the zoom event arrives, it switches from
 * moving the ghost to scaling it toward the zoomed-in scale. The listener is attached on enter and
 * detached on exit.
 */
using UnityEngine;

[System.Serializable]
public class GhostStatePreTrapping : GhostState
{
	private GhostStats.TrappingPhaseStats trappingStats;
	
	private Transform ghostTransform;
	
	private float zoomSpeed = .1f,transitionSpeed = .3f;
	
	private bool isZoomingCamera = false;
	
	private float zoomTime;
	
	private float transitionTime;
	
	public GhostStatePreTrapping(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
	{
		ghostTransform = ghostAI.transform;
		trappingStats = ghostAI.GhostStats.TrappingStats;
	}
	
	public override void OnEnter()
	{
        BRATEVELEventManager.Instance.AddListener(ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP);
	}
	
	public override void Update()
	{
		ghostAI.LookAtCamera();
		
		// Each phase uses its own timer, so the interpolation factor grows from zero. With
		// transitionSpeed .3 the factor reaches 1 after about 3.3 s, and with zoomSpeed .1 after
		// 10 s.
		if(!isZoomingCamera)
		{
			// Movement stops for good once the zoom starts, because nothing sets isZoomingCamera
			// back to false.
			transitionTime += Time.deltaTime;
			ghostTransform.localPosition = MathFx.Hermite(ghostTransform.localPosition,
				trappingStats.TrapPoint, transitionTime*transitionSpeed);
		}
		else
		{
			zoomTime += Time.deltaTime;
			ghostTransform.localScale = MathFx.Hermite(ghostTransform.localScale,
				trappingStats.ZoomedInTrapScale, zoomTime*zoomSpeed);		
		}
		
		animManager.PlayPreTrapped();
	}
	
	
	public override void OnExit()
	{
        BRATEVELEventManager.Instance.DetachListener(ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP);
	}
	
	private bool ZoomInCameraPreTrap(System.Object obj)
	{
		// Only switches the Update branch; the zoom timer starts from where it stood, zero if it
		// was never used.
		isZoomingCamera = true;
		return false;
	}
}
