/*
 * Turns accumulated drag movement into SendMessage calls on receiver. When an axis's summed
 * movement reaches its tolerance, the matching direction's method name is sent and that total
 * resets. xDir and yDir stop one direction firing twice in a row, and OnPress with down false
 * clears everything for the next touch.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {
	[SerializeField] private GameObject receiver;
	
	[SerializeField] private string leftFunctionName;
	[SerializeField] private string rightFunctionName;
	[SerializeField] private string upFunctionName;
	[SerializeField] private string downFunctionName;
	
	[SerializeField] private bool  singleXSwipe;
	[SerializeField] private bool  singleYSwipe;	
	[SerializeField] private bool  oneXMotionPerTouch;	
	[SerializeField] private bool  oneYMotionPerTouch;

	[SerializeField] private float xSwipeTolerence = 50.0f;
	[SerializeField] private float xReswipeTolerence = 200.0f;
	[SerializeField] private float ySwipeTolerence = 50.0f;
	[SerializeField] private float yReswipeTolerence = 200.0f;
	

	int 	xDir = 0;
	int 	yDir = 0;
	float	xDelta = 0;
	float	yDelta = 0;
	
    private void OnPress( bool down )
	{
		if( !down )
		{
			xDir = 0;
			xDelta = 0;
			
			yDir = 0;
			yDelta = 0;
		}
	}
	
	private void OnDrag( Vector2 delta )
	{
		xDelta += delta.x;
		yDelta += delta.y;
		
		if( Mathf.Abs(xDelta) >= xSwipeTolerence )
		{
			// With defaults, drags of 30 then 25 right give xDelta 55, firing right and setting
			// xDir to 1; oneXMotionPerTouch then blocks any further x message that touch.
			if( xDelta < 0.0f && xDir != -1 && (!oneXMotionPerTouch || xDir != 1) )
			{
				if( receiver != null && leftFunctionName != string.Empty )
					receiver.SendMessage( leftFunctionName );
				
				xDir = -1;
				xDelta = 0;
			}
			else if( xDelta > 0.0f && xDir != 1 && (!oneXMotionPerTouch || xDir != -1) )
			{
				if( receiver != null && rightFunctionName != string.Empty )
					receiver.SendMessage( rightFunctionName );
				
				xDir = 1;
				xDelta = 0;
			}
		}
		
		
		if( Mathf.Abs(yDelta) >= ySwipeTolerence )
		{
			if( yDelta < 0.0f && yDir != -1 && (!oneYMotionPerTouch || yDir != 1) )
			{
				if( receiver != null && downFunctionName != string.Empty )
					receiver.SendMessage( downFunctionName );
				
				yDir = -1;
				yDelta = 0;
			}
			else if( yDelta > 0.0f && yDir != 1 && (!oneYMotionPerTouch || yDir != -1) )
			{
				if( receiver != null && upFunctionName != string.Empty )
					receiver.SendMessage( upFunctionName );
				
				yDir = 1;
				yDelta = 0;
			}
		}
		
		// Clears the axis after over 200 units of unfired movement, so a long right drag fires
		// right again every 250 or more.
		if( Mathf.Abs(xDelta) > xReswipeTolerence && !singleXSwipe && !oneXMotionPerTouch)
		{
			xDelta = 0;
			xDir = 0;
		}
		
		if( Mathf.Abs(yDelta) > yReswipeTolerence && !singleYSwipe && !oneYMotionPerTouch)
		{
			yDelta = 0;
			yDir = 0;
		}
	}
}
