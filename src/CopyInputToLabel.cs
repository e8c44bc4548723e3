/*
 * On submit, copies the trimmed text of the first label on this object or its children into
 * another label.
 */
using UnityEngine;

public class CopyInputToLabel : MonoBehaviour
{
	[SerializeField]
	private UILabel copyTo;
	
	private UILabel source;
	
	// Use this for initialization
	void Start ()
	{
		source = gameObject.GetComponentInChildren<UILabel>();
	}
	
	private void OnSubmit()
	{
		copyTo.text = source.text.Trim();
	}
}
