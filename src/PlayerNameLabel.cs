/*
 * Fills the label at Init with the player-tagged object's name in upper case.
 */
using UnityEngine;

public class PlayerNameLabel : BRATEVELBehaviour {
	[SerializeField]
	private UILabel nameLabel;
	
	public override void Init() {
		nameLabel.text = GameObject.FindGameObjectWithTag(GOTagDefines.PLAYER_TAG).GetComponent<PlayerStats>().PlayerName.ToUpper();
	}
}
