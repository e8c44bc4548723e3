// Stand-in for NGUI's UILabel (own code written from the game's callers, not NGUI's source): a widget showing text.
// With no font, its printed size is estimated from the text.
using UnityEngine;

public class UILabel : UIWidget {
	[SerializeField] private string mText = "";
	[SerializeField] private int mLineWidth = 0;

	// Never null: setting null gives an empty text.
	public string text {
		get { return mText ?? ""; }
		set { mText = value ?? ""; }
	}

	// Maximum line width in pixels (0 = no limit). Kept only: there is no font to wrap the text with.
	public int lineWidth {
		get { return mLineWidth; }
		set { mLineWidth = value; }
	}

	// The printed size in units of the font size (the label's localScale gives pixels): half a unit per
	// character of the longest line wide, one unit per line high.
	public Vector2 relativeSize {
		get {
			string[] lines = text.Split('\n');
			int widest = 0;
			foreach (string line in lines) {
				int length = line.TrimEnd('\r').Length;
				if (length > widest) {
					widest = length;
				}
			}
			return new Vector2(widest * 0.5f, lines.Length);
		}
	}
}
