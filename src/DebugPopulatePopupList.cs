/*
 * Debug popup list filled with GhostManager's ghost names; picking an entry sets that name as the
 * ghost GhostManager should generate.
 */
using UnityEngine;

public class DebugPopulatePopupList : MonoBehaviour
{
    private GhostManager ghostManager;
    private UIPopupList popupList;

	void Start () 
    {
        ghostManager = GhostManager.Instance;

        popupList = gameObject.GetComponent<UIPopupList>();

        foreach (string ghostName in ghostManager.GhostNames)
        {
            popupList.items.Add(ghostName);
        }
	}
	
	void OnSelectionChange()
    {
        ghostManager.GhostToGenerate = popupList.selection;
    }
}
