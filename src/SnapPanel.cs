/*
 * Lays out a horizontal row of items around a 1-based Offset that marks the middle item. The
 * middle item gets middleScale and middleColour; the others are scaled down and tinted, and their
 * depth falls with distance from the middle. Setting Offset starts tweens through SetItems and
 * notifies responders. Update then springs each item's x toward its slot until all are within the
 * threshold. Depth and z are applied after a delay by coroutines.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/**
 * SnapPanel includes the ability to animate moving objects around, rescaling and coloring those objects.
 **/
public class SnapPanel : MonoBehaviour {
	
	[SerializeField]
	private float MoveSpringStrength = 5f;

	[SerializeField]
	private float middleSeperation = 180f, sideSeperation = 230f;
	
	[SerializeField]
	private float animationThreshold = 0.25f;
    
	[SerializeField]
	private float timeOfDepthChange = 0.5f;

	[SerializeField]
	private Vector3 scaleDown = new Vector3(0.9f,0.9f,1f);
	[SerializeField]
	private float scaleDuration = 1f;

	[SerializeField]
	private Color sideColour = Color.black;
	[SerializeField]
	private float colourDuration = 1f;

	[SerializeField]
	private Vector3 middleScale = Vector3.one;
	
	[SerializeField]
	private Color middleColour = Color.white;

	[SerializeField]
	private List<GameObject> items = null;

	public delegate void ResponderDelegate(int offset);
	/// <summary>
	/// The event starts with an empty handler, so it can be invoked without a null check.
	/// </summary>
	public event ResponderDelegate responders = delegate(int a){};
	
	private int offset = 0;
	public int NumberOfItems { get { return items.Count; } }
	public int Offset
	{
		get { return offset; }
		set
		{
			animating = true;
			this.offset = value;
			SetItems();
            // Responders get the new 1-based offset after the scale and colour tweens have
            // started.
            this.responders(Offset);
            
        }
	}
	public GameObject MiddleItem
	{
		get
		{
			// Offset is 1-based, so the middle item is items[Offset - 1].
			return items[Offset - 1];
		}
		set
		{
			for( int i = 0; i < items.Count; i++ )
			{
				if( items[i] == value )
				{
					// The matched object's 0-based index becomes the 1-based offset. If the object
					// appears twice, the last match wins; if it is absent, nothing changes.
					Offset = i + 1;
				}
			}
		}
	}

	private float currentThreshold;

	public int startingIndex = 2;

	private bool animating = true;

	void Awake()
	{
		// The field is set directly so no tweens or responder calls happen before Start, which
		// lays the items out instantly and notifies responders once.
		offset = startingIndex;
    }

    // Use this for initialization
    void Start()
    {
        SetItems(true);
        this.responders(Offset);
    }

	void Update()
	{
		if( animating == true )
		{
			animating = false;
			float deltaTime = Time.deltaTime;

			//pull our initial point
			float currentX = 0f;

			// The first x is chosen so the middle item lands at 0. For example, with offset 3 and
			// separations 180 and 230, the first item starts at -410, the second at -180, and the
			// third at 0.
			if( offset > 1 )
			{
				currentX -= middleSeperation;
				if( offset > 2 )
				{
					currentX -= sideSeperation*(offset-2);
				}
			}
			int objectIndex = -(offset-1);
			foreach( GameObject go in items )
			{
				// z is kept, as ChangeDepth set it.
				Vector3 currentPos = go.transform.localPosition;
				Vector3 goalPos = go.transform.localPosition;
				goalPos.x = currentX;
				go.transform.localPosition = NGUIMath.SpringLerp( currentPos, goalPos, MoveSpringStrength, deltaTime );

				float diff = Mathf.Abs(currentPos.x - goalPos.x);
				// The distance is measured before the spring step. After an instant SetItems the
				// threshold is float.MaxValue, so every item jumps to its goal in the first
				// Update.
				if( diff < currentThreshold )
				{
					go.transform.localPosition = goalPos;
				}
				else
				{
					// Any item still away from its slot keeps Update animating next frame.
					animating = true;
				}

				// The gaps on either side of the middle item use middleSeperation, and the outer
				// gaps use sideSeperation.
				if( objectIndex == -1 || objectIndex == 0 )
				{
					currentX += middleSeperation;
				}
				else
				{
					currentX += sideSeperation;
				}
				objectIndex++;
			}
		}
	}
	
	public void MoveBy( int amount )
	{
		int newOffset = offset + amount;
		if( newOffset < 1 )
		{
			newOffset = 1;
		}
		if( newOffset > items.Count )
		{
			newOffset = items.Count;
		}
		Offset = newOffset;
	}

	public void MoveRight()
	{
		// MoveRight brings the previous item to the middle. The upper clamp handles an offset left
		// above the count after removals.
		int newOffset = offset - 1;
		if( newOffset < 1 )
		{
			newOffset = 1;
		}
		if( newOffset > items.Count )
		{
			newOffset = items.Count;
		}
		Offset = newOffset;
	}

	public void MoveLeft()
	{
		// MoveLeft brings the next item to the middle, clamped only at the item count.
		int newOffset = offset + 1;
		if( newOffset > NumberOfItems )
		{
			newOffset = NumberOfItems;
		}
		Offset = newOffset;
	}

	public void AddItem( GameObject go )
	{
		AddItemAt(go,items.Count);
	}
	
	public void AddItemAt( GameObject go, int index )
	{
		// Inserting shifts the items, but Offset keeps its number, so a different item can become
		// the middle one.
		items.Insert(index, go);
		SetItems();
	}
	
	public void RemoveItem( GameObject go )
	{
		items.Remove(go);
		SetItems();
	}
	
	public void RemoveItemAt( int index )
	{
		items.RemoveAt(index);
		SetItems();
	}
	
	public GameObject ItemAt( int index )
	{
		return items[ index ];
	}

	/**
	 * SetItems applies scale, colour and depth to every item; with instant set, no animations are used.
	 **/
	private void SetItems( bool instant = false )
	{
		// objectIndex is each item's signed distance from the middle: 0 for items[offset-1] and
		// negative to its left.
		int objectIndex = -(offset-1);
		currentThreshold = animationThreshold;
		
		if( instant )
		{
			// An instant layout sets scale directly, uses zero-length colour tweens, and makes
			// Update snap every position.
			currentThreshold = float.MaxValue;
		}
		
		foreach( GameObject go in items )
		{
			Vector3 targetScale = scaleDown;
			if( objectIndex == 0)
			{
				targetScale = middleScale;
			}
			
			if( instant )
			{
				go.transform.localScale = targetScale;
			}
			else
			{
				TweenScale tween = TweenScale.Begin( go, scaleDuration, targetScale );
		        tween.eventReceiver = this.gameObject;
		        tween.callWhenFinished = "AnimationOver";
			}
			
			
			Color targetColour = sideColour;
			if( objectIndex == 0 )
			{
				targetColour = middleColour;
			}

			float durOfColour = colourDuration;
			if (instant)
			{
				durOfColour = 0;
			}

			TweenColor colorTween = TweenColor.Begin( go, durOfColour, targetColour );
			colorTween.eventReceiver = this.gameObject;
			colorTween.callWhenFinished = "AnimationOver";
			colorTween.enabled = true;
			
            StartCoroutine(ChangeDepth(go, objectIndex));

			objectIndex++;
		}
	}

    IEnumerator ChangeDepth( GameObject go, int i)
    {
        yield return new WaitForSeconds(timeOfDepthChange);

        Vector3 localPosition = go.transform.localPosition;
        // Depth shrinks with distance from the middle. For example, with 5 items the middle gets
        // depth 5 and z -0.5, and its neighbours get 4 and -0.4. Every child widget takes the same
        // depth.
        int depth = items.Count - Mathf.Abs(i);
        localPosition.z = -depth/10f;
        go.transform.localPosition = localPosition;

        UIWidget[] widg = go.GetComponentsInChildren<UIWidget>();

        if (widg != null)
        {
            foreach (UIWidget w in widg)
            {
                w.depth = depth;
            }
        }
        
    }
}
