/*
 * Shows this object and its children only when PlayerStats reports something newly captured.
 */
using UnityEngine;

public class NewGalleryArrow : MonoBehaviour {
	void Start()
	{
		gameObject.SetActiveRecursively(PlayerStats.Instance.HasNewCaptured());
	}
}
