using UnityEngine;

/*----------------------------------------------------------------
*  file: GhostNameLabel.cs
*
* desc: this class is responsible for updating the ghost name of the UIGhostName label component.
*----------------------------------------------------------------*/
public class GhostNameLabel : BRATEVELBehaviour {
    
    [SerializeField] private UILabel nameLabel;

	public override void Init() {
        // The tutorial phone manager is only tagged in the tutorial, where the name is fixed;
        // elsewhere the ghost must exist with GhostStats or this throws.
        GameObject phoneManagerObj = GameObject.FindGameObjectWithTag(GOTagDefines.TUTORIAL_PHONE_MANAGER); 
        if(phoneManagerObj == null) {
            GhostStats ghostStats = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostStats>();
            nameLabel.text = ghostStats.DisplayName.ToUpper();   
        } else {
            nameLabel.text = "Slimer";
        }
	}
}
