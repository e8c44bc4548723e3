using UnityEngine;

public class TutorialPhoneManager : BRATEVELBehaviour
{
	#region Member Variables
	private GameObject ghostGo;
	private Transform myTransform;

	//The manager script that controls the arrows
	private TutorialPhoneArrowManager arrowManager;
	#endregion

	#region Unity Functions
	/// <summary>
	/// Adds the event listeners
	/// </summary>
	public override void Init()
	{
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		ghostGo = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		
		myTransform = transform;
	
		// Init needs objects tagged as the ghost and as the arrow manager to already exist in the
		// scene.
		arrowManager = GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_ARROW_MANAGER).GetComponent<TutorialPhoneArrowManager>();
	}

	/// <summary>
	/// Calls the appropriate functions every update
	/// </summary>
	private void Update()
	{
		RotatePhone();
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
	/// Rotates the phone osprite on the screen based on the phone
	/// rotation and the ghost position
	/// </summary>
	private void RotatePhone()
	{		
		// This aims the phone at the ghost. Only the resulting x and y angles are passed on to the
		// arrows.
		myTransform.LookAt(ghostGo.transform.position);
		
		Vector3 rotationVector = myTransform.localRotation.eulerAngles;
        // Dropping the roll keeps the sprite upright. UpdateArrows reads only x and y.
        rotationVector.z = 0;
        myTransform.localRotation = Quaternion.Euler(rotationVector);
		
		arrowManager.UpdateArrows(rotationVector);
	}
	
	/// <summary>
	/// Disables itself when the game transition to a trap after a failed tutorial attempt.
	/// Used only after the tutorial is completed
	/// </summary>
	private bool TransitionToPreTrap(object obj)
	{
		//Phone no longer used in further tutorial attempts
		gameObject.SetActiveRecursively(false);
		
		return false;
	}
}
