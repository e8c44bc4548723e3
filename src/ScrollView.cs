using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A vertical list of fixed-height cells with elastic bounds and release momentum. Offset 0 is the
/// top.
/// </summary>
public class ScrollView : MonoBehaviour {
	
	protected float totalSize = 0f;
	
	[SerializeField]
	private float animationStrength = 7.0f;

	protected float offset = 0.0f;
	[SerializeField]
	private float offBottom = 800f;
	[SerializeField]
	private float cellHeight = 190f;

	[SerializeField]
	private float diminishingReturnFactor = 0.3f;
	[SerializeField]
	private float momentumFactor = 2f;

	private bool dragging = false;
	
	private bool offscreen = true;
	public bool OffScreen
	{
		set { this.offscreen = value; }
		get { return offscreen; }
	}
	
	[SerializeField]
	protected List< ScrollViewCell > cells = new List< ScrollViewCell >();
	
	[SerializeField]
	private GameObject cellClickResponder;

	private float dragTracking = 0;
	private float dragChange = 0;
	
	protected float desiredOffset = 0f;

	protected float initialPosition;

	protected void Awake()
	{
		initialPosition = this.transform.localPosition.y;
		
		foreach( ScrollViewCell cell in cells )
		{
			cell.setParent(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// dragTracking keeps the drag delta of the last frame only, and that delta becomes the
		// momentum on release.
		dragTracking = dragChange;
		dragChange = 0;
		if( dragging == false )
		{
            // The spring runs only when the view is on screen and not yet at its target.
            if (!this.OffScreen && offset != desiredOffset)
            {
                Vector3 current = this.transform.localPosition;
                Vector3 goalPos = this.transform.localPosition;
                goalPos.y = (initialPosition + desiredOffset);
                current = NGUIMath.SpringLerp(current, goalPos, animationStrength, Time.deltaTime);
                offset = current.y - initialPosition;
                // Within one unit the view is placed exactly on the target, so the comparison
                // above can stop the spring.
                if (Mathf.Abs(offset - desiredOffset) < 1)
                {
                    //snap
                    offset = desiredOffset;
                    current.y = initialPosition + desiredOffset;
                }
                this.transform.localPosition = current;
            }
		}
	}
	
	/**
	 * Drag will record the individual dragging behaviour of the scroll view
	 * We record this movement by saving it in a variable to use in applying momentum.
	 **/
	public void Drag( Vector2 delta )
	{
		float distanceFromTarget = Mathf.Abs(offset-desiredOffset);
		// offset is never clamped, but desiredOffset is clamped after the drag. Past an end the
		// gap grows and each unit of drag moves less: 0.3 per 100 units of gap, so 30% at 100 and
		// 9% at 200.
		float decelerationFactor = Mathf.Pow(diminishingReturnFactor,distanceFromTarget/100f);
		offset += (delta.y*decelerationFactor);
		desiredOffset = offset;
		BindOffset();
		
		Vector3 current = this.transform.localPosition;
		current.y = initialPosition + offset;
		this.transform.localPosition = current;
		
		dragChange = delta.y;
	}
	
	public void Press( bool down )
	{
		dragging = down;
		if( !down )
		{
			//apply momentum
			/**
			 * OPPOSING FUNCTION DESCRIPTIONS
			 * 
			 * Linear Decelleration
			 * Speed of our momentum strokes at the delta / framecount (There are a good amount of logic calculations assumed in this calculation)
			 * Along with that we multiply this number by the momentum factor and add it to our desired yOffset location
			 * Because this is an elastic control, this will simply have the view "Bounce" back, but provide a satisfying kind of effect.
			 * The movement is much more desireable when it grows positively (when it goes the correct direction, and falls off from there,
			 * BUT, this solution is more linear.
			 * 
			 * Exponential Delta
			 * We take the difference between our current acqusition and our desired destination (delta) and multiply it by a factor < 1.
			 * While yielding a result smaller than the original delta based on our distance from the target (The smaller the gap, the smaller the delta)
			 * This coupled with the animation strength allows for an explosive feeling soft touch, such that when you make big motions, you're able
			 * to make big strides, but when you create small motions you don't unintentionally make big changes due to the exponential factor.
			 * This is a more desirable method for communication with the user, they make big movements, they expect big changes, they make small movements
			 * an expect small changes.
			 * 
			 **/
			float fastScrollResult = dragTracking; 
			// Example: a last-frame delta of 30 with factor 2 pushes the target 60 further, then
			// it is clamped.
			fastScrollResult *= momentumFactor;
			desiredOffset += fastScrollResult;
			BindOffset();
		}
		else
		{
			// Clears momentum left from an earlier gesture when a new press starts.
			dragTracking = 0;
		}
	}
	
	public void Click( ScrollViewCell cell )
	{
		int index = 0;
		foreach( ScrollViewCell tryCell in cells )
		{
			if( cell == tryCell )
			{
				break;
			}
			index++;
		}
		
		if( cellClickResponder )
		{
			cellClickResponder.SendMessage("CellClicked", cells[index]);
		}
	}
	
	/**
	 * AddCell will place the cell on the bottom of the existing cells.
	 * It adds it to the total size as well.
	 **/
	public virtual void AddCell( ScrollViewCell cell )
	{
        
		cell.setParent(this);
		cell.transform.parent = this.transform;
		Vector3 localPosition = Vector3.zero;
		// Each cell is stacked one cellHeight below the one before; the first sits at y 0.
		localPosition.y = -cellHeight*cells.Count;
		cell.transform.localPosition = localPosition;
		cell.transform.localScale = Vector3.one;
		
		cells.Add(cell);
		
		totalSize += cellHeight;
	}
	
	public ScrollViewCell GetCellAtIndex(int index)
	{
		return cells[index];
	}
	
	public float GetTotalHeight()
	{
		return totalSize;
	}
	
	public void RefreshCells( object refresh )
	{
		foreach( ScrollViewCell cell in cells )
		{
			// The cell is switched on for the duration of the message because SendMessage reaches
			// only active objects, then its previous state is restored.
			bool activeVarState = cell.gameObject.active;
			cell.gameObject.active = true;
			cell.gameObject.SendMessage("RefreshCell", refresh);
			cell.gameObject.active = activeVarState;
		}
	}
	
	private void BindOffset()
	{
		//0 is the offset at the top
		desiredOffset = Mathf.Clamp( desiredOffset, 0, Mathf.Max( 0, totalSize-offBottom ) );
	}
}
