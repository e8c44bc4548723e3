/*
 * Once on Start, moves this object vertically to sit against a reference label, keeping its x and
 * z.
 */
using UnityEngine;

public class AlignCheckboxToLabel : MonoBehaviour
{
	[SerializeField]
	private UILabel referenceLabel;
	[SerializeField]
	private float offsetDown = 10f;
	// Use this for initialization
	void Start ()
	{
		Vector3 localPosition = gameObject.transform.localPosition;
		// Half the label's scaled height minus the offset: height 2, scale 20, offset 10 gives y
		// 10.
		localPosition.y = referenceLabel.relativeSize.y*referenceLabel.gameObject.transform.localScale.y/2 - offsetDown;
		gameObject.transform.localPosition = localPosition;
	}
}
