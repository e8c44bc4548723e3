/*
 * Writes a cost into the attached UILabel with culture-specific group separators and shows "--"
 * when CostChanged receives -1.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class CostLabel : MonoBehaviour
{
    private UILabel label;

    private void Awake()
    {
        this.label = GetComponent<UILabel>();
    }

    public void CostChanged(int cost)
    {
        if (cost == -1)
        {
            // Checks the label in case CostChanged runs before Awake has set it.
            if (this.label != null)
            {
                this.label.text = "--";
            }
        }
        else
        {
            if (this.label != null)
            {
                this.label.text = cost.ToString("#,0");
            }
        }
    }
}
