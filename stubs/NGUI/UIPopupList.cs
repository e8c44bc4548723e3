// Stand-in for NGUI's UIPopupList (own code written from the game's callers, not NGUI's source): a drop-down list
// of strings. Picking an item sets `selection` and sends OnSelectionChange (with the item) to the list's object.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();

	[SerializeField] private string mSelection = "";

	// The picked item. The setter is for the host (NGUI's UICamera picking an item): when the value changes it
	// sends OnSelectionChange(selection) to this object's behaviours, whose handlers read `selection`.
	public string selection {
		get { return mSelection; }
		set {
			if (mSelection == value) {
				return;
			}
			mSelection = value;
			gameObject.SendMessageUnrequired("OnSelectionChange", value);
		}
	}
}
