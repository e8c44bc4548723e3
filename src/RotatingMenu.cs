/*
 * A radial menu. Pressing springs the spinner from its default rotation to its active rotation,
 * and releasing springs it back. Dragging maps the finger's summed offset from the press point to
 * an item index by angle and radius. An optional anti-spinner is turned by the opposite amount.
 * Listeners get a highlight message when the index changes while the spinner is still, and again
 * once an animation settles. On release they get a select message if an item was chosen.
 */
using UnityEngine;

public class RotatingMenu : MonoBehaviour {
	
	[SerializeField]
	private GameObject spinner;
	[SerializeField]
	private GameObject antiSpinner;
	[SerializeField]
	private float defaultRotation = 180f;
	[SerializeField]
	private float startingAngle = 90;
	[SerializeField]
	private float beginDetectAngle = -20f;
	[SerializeField]
	private float angleDetectRange = 220f;
	[SerializeField]
	private float minDetectRadius = 60f;
	[SerializeField]
	private float maxDetectRadius = 150f;
	[SerializeField]
	private float overAngleThreshold = 20;
	[SerializeField]
	private int numberOfItems;

	[SerializeField]
	private GameObject[] selectionListeners;
	[SerializeField]
	private string highlightFunctionName = "OnHighlight";
	[SerializeField]
	private string selectFunctionName = "OnSelect";

	[SerializeField]
	private float activeRotation;

	private int selectedIndex = -1;

	[SerializeField]
	private float snapThreshold = 0.25f;
	[SerializeField]
	private float animationStrength = 7f;

	private bool menuOut = false;
	private bool animating = false;

	private Vector2 fingerPosition;

	void Start()
	{
		SendHighlight();
	}
	
	// Update is called once per frame
	void Update () 
    {
		float deltaTime = Time.deltaTime;
		
		bool lastFrameAnimation = animating;
		// Animating is assumed true until the spring settles. Comparing it with last frame's value
		// sends exactly one highlight on the frame it settles.
		animating = true;
		
		Quaternion spinRot = spinner.transform.localRotation;
		Vector3 rotation = spinRot.eulerAngles;
		rotation.z = defaultRotation;
		if( menuOut )
		{
			rotation.z = activeRotation;
		}
		spinRot.eulerAngles = rotation;
		float diff = Mathf.Abs(spinner.transform.localRotation.eulerAngles.z-rotation.z);
		if( diff > 0f )
		{
			Quaternion oldRot = spinner.transform.localRotation;
			Quaternion newRot = NGUIMath.SpringLerp( spinner.transform.localRotation, spinRot, animationStrength, deltaTime );
			// If this frame's spring step is under snapThreshold degrees, the rotation lands
			// exactly on the target and the animation ends.
			if( Mathf.Abs(oldRot.eulerAngles.z - newRot.eulerAngles.z) < snapThreshold )
			{
				spinner.transform.localRotation = spinRot;
				animating = false;
			}
			else
			{
				spinner.transform.localRotation = newRot;
			}
			
			if( antiSpinner )
			{
				spinRot = spinner.transform.localRotation;
				rotation = spinRot.eulerAngles;
				Quaternion antiRot = antiSpinner.transform.localRotation;
				Vector3 antiSpinRot = antiRot.eulerAngles;
				// The spinner's turn relative to its default is cut to whole degrees mod 360, and
				// the anti-spinner is set to -defaultRotation minus that turn. For example,
				// default 180 and spinner at 270 give an anti-spinner z of -270.
				float orig = rotation.z - defaultRotation;
				orig = (int)orig % 360;
				float normalSpin = -defaultRotation;
				antiSpinRot.z = normalSpin - orig;
				antiRot.eulerAngles = antiSpinRot;
				antiSpinner.transform.localRotation = antiRot;
			}
		}
		else
		{
			animating = false;
		}
		
		if( lastFrameAnimation && !animating )
		{
			SendHighlight();
		}
	}

	/**
	 * OnPress issues responses to users interaction with the rotating menu
	 * Pressing opens the menu; releasing closes it and sends the selected index to the (optional) listeners array.
	 **/
	void OnPress( bool down )
	{
		if( down )
		{
			menuOut = true;
		}
		else
		{
			menuOut = false;
			if( selectedIndex != -1 )
			{
				foreach( GameObject go in selectionListeners )
				{
					go.SendMessage( selectFunctionName, selectedIndex );
				}
			}
			// The selection is cleared after release, and the highlight sent next tells listeners
			// that nothing is chosen.
			selectedIndex = -1;
			SendHighlight();
		}
		// The finger position is reset on every press and release, so drag offsets are measured
		// from the touch point.
		fingerPosition = new Vector2();
	}
	
	void OnDrag( Vector2 delta )
	{
		fingerPosition += delta;
		int oldIndex = selectedIndex;
		selectedIndex = -1;
		float angle = Mathf.Atan2(fingerPosition.y, fingerPosition.x);
		angle *= Mathf.Rad2Deg;
		// The angle is rotated so 0 is the start of the detection arc. For example, with
		// startingAngle 90 and beginDetectAngle -20, a finger straight up (90°) gives 20.
		angle -= startingAngle;
		angle -= beginDetectAngle;
		
		if( angle < 0 )
		{
			angle = 360+angle;
		}
		
		float radius = fingerPosition.magnitude;
		// Only a ring between the two radii selects an item; outside it the index stays -1.
		if( radius > minDetectRadius && radius < maxDetectRadius )
		{
			// Just before the arc's start the angle has been wrapped to just under 360.
			if( angle > 360 - overAngleThreshold )
			{
				selectedIndex = 0;
			}
			else if( angle > angleDetectRange && angle < angleDetectRange+overAngleThreshold )
			{
				selectedIndex = numberOfItems - 1;
			}
			else if( 0 < angle && angle < angleDetectRange )
			{
				// The arc is cut into equal slices. For example, 220 degrees over 4 items gives
				// 55-degree slices, so an angle of 120 picks index 2.
				float gapSize = angleDetectRange / numberOfItems;
				selectedIndex = (int)Mathf.Floor( angle / gapSize );
			}
		}
		selectedIndex = Mathf.Clamp( selectedIndex, -1, numberOfItems );
		// Highlight changes are held back while the spinner animates; Update sends the current
		// index once it settles.
		if( selectedIndex != oldIndex && !animating )
		{
			SendHighlight();
		}
	}
	
	private void SendHighlight()
	{
		foreach( GameObject go in selectionListeners )
		{
			go.SendMessage( highlightFunctionName, selectedIndex );
		}
	}
}
