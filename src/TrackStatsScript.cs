/*
 * Base for label components that fill their UILabel with a stat once on Start; subclasses supply
 * SetStat.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public abstract class TrackStatsScript : MonoBehaviour {

	protected UILabel label;

	void Awake() {
		label = GetComponent<UILabel>();
	}

	void Start() {
		SetStat();
	}

	public abstract void SetStat();
	
	/// <summary>
	/// Splits seconds into hours, minutes and seconds, skipping zero parts: 3725 gives "1Hr 2 min 5
	/// sec", and 0 gives an empty string.
	/// </summary>
	protected string TimeFormat(int time) {

		int sec = time % 60;
		time /= 60;
		int min = time % 60;
		time /= 60;
		int hr = time;


		string s = string.Empty;

		if (hr > 0) {
			s += hr + "Hr";
		}
		if (min > 0) {
			s += " " + min + " min";
		}
		if (sec > 0) {
			s += " " + sec + " sec";
		}

		return s;
	}
}
