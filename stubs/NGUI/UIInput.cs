// Stand-in for NGUI's UIInput (own code written from the game's callers, not NGUI's source): a text field. Its text
// is shown by the UILabel on or below its object; the host types into it and sends OnSubmit (NGUI's UICamera part).
using UnityEngine;

public class UIInput : MonoBehaviour {
	[SerializeField] private string mText = "";

	// Setting it also shows it in the field's label. The getter is for the host.
	public string text {
		get { return mText; }
		set {
			mText = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) {
				label.text = mText;
			}
		}
	}
}
