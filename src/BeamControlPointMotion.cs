/*
 * Repositions this beam control point when the ghost trap motion starts, using the start and end
 * transforms. For orange beams it also swaps the position tween for noise.
 */
using UnityEngine;

public class BeamControlPointMotion : MonoBehaviour {
	
		[SerializeField] private Transform startPoint;
		[SerializeField] private Transform endPoint;
		[SerializeField] private bool isCP1;
		[SerializeField] private bool isOrangeBeam;		
		
		private TweenPosition tweenPosition;
		private ControlPointNoise noise;
		
		// Use this for initialization
		void Start () 
		{
	
		BRATEVELEventManager.Instance.AddListener(GhostMotionStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
		if(isOrangeBeam)
		{
		// These are fetched only for orange beams, and the handler touches them only under the
		// same flag.
		tweenPosition = gameObject.GetComponent<TweenPosition>();
		noise = gameObject.GetComponent<ControlPointNoise>();		
		}
  
		}
		
		void OnDestroy()
		{
			BRATEVELEventManager.Instance.DetachListener(GhostMotionStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
		}

		// ghost motion started event
		private bool GhostMotionStarted(object obj)
		{	
			Vector3 midPoint =  (endPoint.position + startPoint.position)/2;	
			if(isCP1)
			{					
			transform.position =  midPoint; 
			}
			
			else
			{				
			// With start at the origin and end at (6,0,0), this gives (4+6)/2, placing the point
			// at (5,0,0).
			transform.position = ((endPoint.position + startPoint.position)/3 * 2 + endPoint.position)/2; 
			}
			 
			
 			if(isOrangeBeam)
			{
				tweenPosition.enabled = false;
				noise.enabled = true;
			}
			
								
		  	return false;
		}
		
}
