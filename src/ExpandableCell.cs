/*
 * A list cell that switches between a collapsed and an expanded height when clicked, easing its
 * height with a spring and rotating its arrow sprite. A click is deferred to LateUpdate, which
 * flips the state and tells the parent ExpandableDragPane so it can scroll. Expanding also closes
 * the other cells. The pane reads the eased height through getHeight to lay out the list.
 */
using UnityEngine;

public class ExpandableCell : ScrollViewCell
{
	[SerializeField]
	private UISprite arrow;
	
	[SerializeField]
	private float arrowRotateDuration = 0.2f;
	
	[SerializeField]
	private float defaultSize = 170f;
	[SerializeField]
	private float expandedSize = 310f;
	
	private float desiredSize;
	private float currentSize;
	
	[SerializeField]
	private float strength = 10f;
	[SerializeField]
	private float threshold = 1f;
	
	private bool setToChangeExpand;
	
	
	private bool expanded;
	public bool Expanded
	{
		get
		{
			return expanded;
		}
		set
		{
			if (!Locked)
			{
				expanded = value;
				Quaternion rot = new Quaternion();
				Vector3 rotEuler = Vector3.zero;
				
				// desiredSize is only changed when an arrow sprite is assigned, so without one the
				// height stays where it is.
				if (arrow)
				{ 
					if (!expanded)
					{
						desiredSize = defaultSize;
					}
					else
					{
						rotEuler.z = -90;
						desiredSize = expandedSize;
					}
					rot.eulerAngles = rotEuler;
					TweenRotation.Begin(arrow.gameObject, arrowRotateDuration, rot);
				}
				
				if (expanded)
				{
					((ExpandableDragPane)parent).CloseAllElse(this);
					audioManager.PlayAudio(AudioManager.GB_UI_08);
				}
			}
		}
	}
	
	private bool locked;
	public bool Locked
	{
		get
		{
			return locked;
		}
		set
		{
			if (value)
			{
				// Collapse first, because once locked the Expanded setter ignores every change.
				Expanded = false;
			}
			locked = value;
		}
	}

	private AudioManager audioManager;
	void Start()
	{
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		
		desiredSize = currentSize = defaultSize;
	}
	
	void Update()
	{
		if (currentSize != desiredSize)
		{
			// Snaps to the target once within threshold, since the spring approach never lands on
			// it exactly; 309.5 easing toward 310 becomes 310.
			if (Mathf.Abs(currentSize-desiredSize) < threshold)
			{
				currentSize = desiredSize;
			}
			else
			{
				Vector3 current = new Vector3(0, currentSize, 0);
				Vector3 desired = new Vector3(0, desiredSize, 0);
				current = NGUIMath.SpringLerp(current, desired, strength, Time.deltaTime);
				currentSize = current.y;
			}
		}
	}
	
	void LateUpdate()
	{
		if (setToChangeExpand)
		{
			setToChangeExpand = false;
			Expanded = !Expanded;
			((ExpandableDragPane)parent).Click(this, Expanded);
		}
	}
	
	void OnClick()
	{
		// A press counts as a click only when the inherited clickDelta is below stopClickDelta.
		if(clickDelta < stopClickDelta) {
			setToChangeExpand = true;
		}
	}
	
	public float getHeight()
	{
		return currentSize;	
	}
}
