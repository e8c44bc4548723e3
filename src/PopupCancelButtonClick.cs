/*
 * Runs the base click behaviour first, then deactivates the configured object and all its
 * children.
 */
using UnityEngine;

public class PopupCancelButtonClick : EventOnClick
{
	[SerializeField]
	private GameObject objectToDisableOnClick;
	
	protected override void OnClick ()
	{
		base.OnClick ();
		objectToDisableOnClick.SetActiveRecursively (false);
	}
}
