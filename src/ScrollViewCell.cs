using UnityEngine;

/**
 * A scroll view cell is required in order to receive events from the scroll view.
 * It has a field, stopClickDelta, which is the maximum amount the player can move their finger
 * and still accept event commands for this cell.
 **/
public class ScrollViewCell : MonoBehaviour {
	
	[SerializeField]
	public float stopClickDelta = 20;
	
	protected float clickDelta = 0f;
	
	protected ScrollView parent;
	
	private void OnDrag( Vector2 delta )
	{
		// Finger travel adds up across the gesture, so small moves do not scroll until they pass
		// the limit.
		clickDelta += delta.magnitude;
		if( parent && clickDelta > stopClickDelta)
		{
			parent.Drag(delta);
		}
	}
	
	private void OnPress( bool down )
	{
		if( down )
		{
			clickDelta = 0f;
		}
		if( parent )
		{
			parent.Press(down);
		}
	}
	
	private void OnClick()
	{
		// A touch that has moved the limit or more counts as a scroll, not a click.
		if( (clickDelta < stopClickDelta) && parent )
		{
			parent.Click(this);
		}
	}
	
	public void setParent( ScrollView view )
	{
		parent = view;
	}
}
