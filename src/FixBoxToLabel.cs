/*
 * On Start, sets the box collider's height to the child label's scaled height, leaving width and
 * depth unchanged.
 */
using UnityEngine;

public class FixBoxToLabel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		BoxCollider box = gameObject.GetComponent<BoxCollider>();
		UILabel label = gameObject.GetComponentInChildren<UILabel>();
		float height = label.relativeSize.y*label.gameObject.transform.localScale.y;
		Vector3 boxSize = box.size;
		boxSize.y = height;
		box.size = boxSize;
	}
}
