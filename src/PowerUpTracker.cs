/*
 * Shows on the attached label how many of one named power-up the player holds, refreshing when the
 * name is set and whenever the power-up amount changed event fires between Start and OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class PowerUpTracker : MonoBehaviour {

    private UILabel label;       //Label for UI

    private string utilName;
    public string UtilName {
        get { return utilName; }
        set {
            utilName = value;
            // Refreshes at once, so Awake must already have fetched the label.
            SetLabel(null);
        }
    }

    #region Mono Methods

    private void Awake() {
        label = GetComponent<UILabel>();
    }

    private void Start() {
        BRATEVELEventManager.Instance.AddListener(SetLabel, BRATEVELEventDefines.POWERUP_AMOUNT_CHANGED);
    }

    private void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener(SetLabel, BRATEVELEventDefines.POWERUP_AMOUNT_CHANGED);
    }

    #endregion

    #region Events
    private bool SetLabel(object o) {
        // The "0" format prints the quantity as a whole number.
        label.text = PlayerStats.Instance.PowerUps.GetPowerUpQuantity(UtilName).ToString("0");
        return false;
    } 
    #endregion
}
