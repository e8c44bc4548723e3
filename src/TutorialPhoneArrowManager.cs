using UnityEngine;

/// <summary>
/// Controls the arrows around the phone that show which direction to rotate to track ghost
/// </summary>
public class TutorialPhoneArrowManager : MonoBehaviour 
{
	/// <summary>
	/// The values are used as indexes into arrowArray, so they must stay in the same order as that
	/// array.
	/// </summary>
	public enum PhoneDirectionArrowEnum{
		Up,
		Down,
		Right,
		Left
	}
	
	/// <summary>
	/// Assign the arrows in the inspector in the order Up, Down, Right, Left, matching the enum's
	/// int values.
	/// </summary>
	[SerializeField]
	private GameObject[] arrowArray;

	/// <summary>
	/// Euler angles run from 0 to 360, so this band is a tilt towards the negative side. Both
	/// bounds are exclusive.
	/// </summary>
	private float upLeftLowBound = 271;
	private float upLeftUpperBound = 320;

	/// <summary>
	/// This is the positive-side band, also exclusive. Angles from 320 round to 10 show no arrow,
	/// so x = 0 hides both Up and Down.
	/// </summary>
	private float downRightLowBound = 10;
	private float downRightUpperBound = 70;

	#region Unity Functions
	/// <summary>
	/// Adds the event listeners
	/// </summary>
	private void Start()
	{
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}

	/// <summary>
	/// Removes the event listeners
	/// </summary>
	private void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}
	#endregion
	
	/// <summary>
	/// Updates the arrows based on the phone's rotation
	/// </summary>
	public void UpdateArrows(Vector3 phoneRotation)
	{		
		// Each axis is checked on its own, so one vertical and one horizontal arrow can show at
		// the same time.
		if(phoneRotation.x > upLeftLowBound && phoneRotation.x < upLeftUpperBound)
		{
			ShowArrow(PhoneDirectionArrowEnum.Up);
		}
		else
		{
			HideArrow(PhoneDirectionArrowEnum.Up);
		}
		
		if(phoneRotation.x > downRightLowBound && phoneRotation.x < downRightUpperBound)
		{
			ShowArrow(PhoneDirectionArrowEnum.Down);
		}
		else
		{
			HideArrow(PhoneDirectionArrowEnum.Down);
		}
		
		if(phoneRotation.y > downRightLowBound && phoneRotation.y < downRightUpperBound)
		{
			ShowArrow(PhoneDirectionArrowEnum.Right);
		}
		else
		{
			HideArrow(PhoneDirectionArrowEnum.Right);
		}
		
		if(phoneRotation.y > upLeftLowBound && phoneRotation.y < upLeftUpperBound)
		{
			ShowArrow(PhoneDirectionArrowEnum.Left);
		}
		else
		{
			HideArrow(PhoneDirectionArrowEnum.Left);
		}
	}
	
	/// <summary>
	/// Shows the arrow.
	/// </summary>
	/// <param name="direction">
	/// Direction of the arrow that will be shown.
	/// </param>
	private void ShowArrow(PhoneDirectionArrowEnum direction)
	{
		arrowArray[(int)direction].SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Hides the arrow.
	/// </summary>
	/// <param name="direction">
	/// Direction of the arrow that will be hidden.
	/// </param>
	private void HideArrow(PhoneDirectionArrowEnum direction)
	{
		arrowArray[(int)direction].SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Disables itself when the game transition to a trap after a failed tutorial attempt
	/// </summary>
	private bool TransitionToPreTrap(object obj)
	{
		//Phone no longer used in further tutorial attempts
		gameObject.SetActiveRecursively(false);
		
		return false;
	}
}
