/*
 * Shows this object and its children only while PlayerStats.NewUtil is set.
 */
using UnityEngine;

public class NewUtilArrow : MonoBehaviour {
	void Start()
	{
		gameObject.SetActiveRecursively(PlayerStats.Instance.NewUtil);
	}
}
