using UnityEngine;

public class PlayerMarker : MonoBehaviour
{
	public GameObject	target;
	
	// Use this for initialization
	void Start ()
	{
		// Moves target onto this marker once, at start; it is not kept in step after that.
		target.transform.position = transform.position;	
	}
}
