/*
 * Moves the object along a looping series of four-point curves, one path after another from
 * pathArray. Each frame it evaluates the curve at the current parameter and eases the parameter
 * toward 1. It also spring-turns the object around z to face its direction of travel. When the
 * parameter reaches .99 it moves on to the next path.
 */
using UnityEngine;

public class StayPuftMapAI : MonoBehaviour
{
	[SerializeField]
	private StayPuftPathControlPoints[] pathArray;
	
	[SerializeField]
	private float motionSpeed = .0005f;

	private float currentTimeOnCurve,motionTime;

	private Transform[] controlPoints;

	private int currentPathIndex;
	
	private readonly float maxCurrentTimeOnCurve = .99f;
	
	private float rotationStrenght = 2f;
	
	private void Start()
	{
		// Start sets the control points first, because Update reads them on every frame.
		SetupNextPath();
	}

	private void Update()
	{
		Vector3 pointOnCurve = BezierMotion.PointOnQuadraticCurve( 
			controlPoints[0].localPosition, controlPoints[1].localPosition, 
			controlPoints[2].localPosition,  controlPoints[3].localPosition, currentTimeOnCurve);
		
		motionTime += Time.deltaTime;
		
		// The lerp factor grows with motionTime, so the parameter speeds up at first and then
		// slows as it nears 1. With motionSpeed .0005 the factor is only .001 after 2 s. It never
		// quite reaches 1, which is why the threshold is .99.
		currentTimeOnCurve = Mathf.Lerp(currentTimeOnCurve, 1, motionSpeed*motionTime);
		
		
		Vector3 direction = pointOnCurve - transform.localPosition;
		
		// Only the direction in the xy plane counts for the heading.
		direction.z = 0;
		direction = Vector3.Normalize(direction);
		
		 Quaternion desiredRotation = transform.localRotation; 
        // Atan2 measures the angle from +x, so subtracting 90 makes a heading along +y give zero.
        // For example, direction (0,1) gives 90 - 90 = 0.
        float zAngle =  (Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg) -90;
        Vector3 eulerAngles = desiredRotation.eulerAngles;
        eulerAngles.z = zAngle;
        desiredRotation.eulerAngles = eulerAngles;
        
        // The rotation springs toward the target instead of snapping, with rotationStrenght
        // setting how quickly.
        desiredRotation = NGUIMath.SpringLerp( transform.localRotation
        	,desiredRotation , rotationStrenght, Time.deltaTime);
		
		transform.localRotation = desiredRotation;
		transform.localPosition = pointOnCurve;
		
		
		
		if(currentTimeOnCurve >= maxCurrentTimeOnCurve)
		{
			currentTimeOnCurve  = 0;
			motionTime = 0;
			SetupNextPath();
		}
	}
	
	private void SetupNextPath()
	{
		// pathArray must not be empty. The index wraps to 0 after the last path, so the paths loop
		// forever.
		controlPoints = pathArray[currentPathIndex].ControlPoints;
		
		currentPathIndex++;
		
		if( currentPathIndex >= pathArray.Length)
		{
			currentPathIndex = 0;
		}
	}
}
