/*
 * Holds six per-device boolean flags set in the inspector; every flag defaults to true except
 * iPhone5.
 */
using UnityEngine;

public class GenerationDeactivator : MonoBehaviour
{
	[SerializeField]
	private bool iPhone5 = false;
	[SerializeField]
	private bool iTouch4 = true;
	[SerializeField]
	private bool iPhone4 = true;
	[SerializeField]
	private bool iPhone4S = true;
	[SerializeField]
	private bool iPad2 = true;
	[SerializeField]
	private bool iPad3 = true;
	
	void Awake ()
	{
	}
}
