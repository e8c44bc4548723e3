/*
 * Builds the gear list. In Start, a clone of the hidden template cell is made for each entry in
 * names, paired by index with iconImageNames, then added to the drag pane and initialised; the
 * fixed last cell is appended after them. On the first transition-complete event it detaches
 * itself and plays the upgrade cue.
 */
using UnityEngine;

public class GearPane : MonoBehaviour {
	
	[SerializeField]
	private GameObject baseCell;
	
	[SerializeField]
	private ScrollViewCell lastCell;
	
	/// <summary>
	/// names and iconImageNames are read by the same index, so both must stay the same length and
	/// order.
	/// </summary>
	string[] names = new string[] {"Armor", "Gun Nozzle", "Proton Pack", "Trap"};
	
	string[] iconImageNames = new string[] {"gb_equip_gear_flightsuiticon", "gb_equip_gear_neutronawandicon", "gb_equip_gear_protonpackicon", "gb_equip_gear_ghosttrapicon"};	
	
	private ExpandableDragPane dragPane;
	
	private void Awake() {
		dragPane = GetComponent<ExpandableDragPane>();
		// The template is hidden so that only its clones show in the pane.
		baseCell.SetActiveRecursively(false);
	}
	
	private void Start() {
		
		for(int i = 0; i < names.Length; ++i) {
			
			string name = names[i];
			string imageName = iconImageNames[i];
			
			GameObject temp = (GameObject)Instantiate(baseCell);
			
			dragPane.AddCell(temp.GetComponent<ScrollViewCell>());
			
			GearCell cell = temp.GetComponent<GearCell>();
			cell.Init(name, imageName);
		}

		dragPane.AddCell(lastCell);
		
		BRATEVELEventManager.Instance.AddListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
	}
	
	private bool TransitionComplete(object o) {
		
		BRATEVELEventManager.Instance.DetachListener(TransitionComplete, BRATEVELEventDefines.TRANSITION_COMPLETE);
		
		AudioManager audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		audioManager.PlayAudio(AudioManager.UPGRADE_CUE);
		
		return false;
	}
}
