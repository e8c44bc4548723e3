using UnityEngine;

/// <summary>
/// Button that sends functionName as a message to the target object when clicked; with no target
/// the message goes to this object.
/// </summary>
public class CallOnClick : MonoBehaviour {
	
	[SerializeField]
	private GameObject target;
	
	public string functionName = string.Empty;
	
	//  NGUI button press
	private void OnClick() {
		if (string.IsNullOrEmpty(functionName)) {
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName);
	}
}
