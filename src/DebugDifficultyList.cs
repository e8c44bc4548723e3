/*
 * Debug popup list offering difficulties 1 to 16 and writing the choice to DifficultyManager as a
 * zero-based GhostDifficulty.
 */
using UnityEngine;

public class DebugDifficultyList : MonoBehaviour
{
    private UIPopupList popupList;
    private DifficultyManager difficultyManager;

    void Start()
    {
        difficultyManager = DifficultyManager.Instance;
        popupList = gameObject.GetComponent<UIPopupList>();

        for (int i = 1; i <= 16; i++)
        {
            popupList.items.Add(i.ToString());
        }
    }

    void OnSelectionChange()
    {
        // Labels start at 1, so choosing "5" sets index 4.
        difficultyManager.GhostDifficulty = int.Parse(popupList.selection) - 1;
    }
}
