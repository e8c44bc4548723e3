/*
 * At Start, sets the attached UILabel's text to GhostManager's level name for the current ghost
 * difficulty.
 */
using UnityEngine;

public class GhostLevelLabel : MonoBehaviour {
    private UILabel myLabel;

	// Use this for initialization
	void Start () {
        myLabel = this.gameObject.GetComponent<UILabel>();
        myLabel.text = GhostManager.Instance.GetLevelNameForNumber(DifficultyManager.Instance.GhostDifficulty);
	}
}
