/*
 * Holds the control-point transforms assigned in the inspector, which StayPuftMapAI reads four at
 * a time as the points of one curve.
 */
using UnityEngine;

public class StayPuftPathControlPoints : MonoBehaviour
{
	[SerializeField]
	private Transform[] controlPoints;

	public Transform[] ControlPoints
	{
		get { return controlPoints; }
	}
}
