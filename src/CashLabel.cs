/*
 * Shows the player's currency in a UILabel and counts it from the old to the new amount over
 * animationDuration seconds. LevelChanged, subscribed in Start to the currency event and detached
 * in OnDestroy, records both amounts and resets the timer, and Update then interpolates until the
 * timer runs out.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class CashLabel : MonoBehaviour
{
    [SerializeField]
    private float animationDuration = 0.5f;
    private UILabel label;
    private int currentCashAmount;
    private int lastCashAmount;
    private float animationTimer;

    private void Awake()
    {
        this.label = GetComponent<UILabel>();
    }

    private void Start()
    {
        this.currentCashAmount = this.lastCashAmount = PlayerStats.Instance.Currency;
        SetLabelText(currentCashAmount);
        
        BRATEVELEventManager.Instance.AddListener(LevelChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(LevelChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
    }

    private void Update()
    {
        if (this.currentCashAmount != this.lastCashAmount)
        {
            this.animationTimer += Time.deltaTime;

            int newValue;

            // For example, with last 50, current 0, duration 0.5 and timer 0.1, the difference -50
            // scales to -10, so the label shows 40.
            if (this.animationTimer < this.animationDuration)
            {
                float difference = this.currentCashAmount - this.lastCashAmount;
                difference = difference * this.animationTimer / this.animationDuration;
                newValue = this.lastCashAmount + (int)difference;
            }
            else
            {
                // Making last equal current stops Update animating until the next change.
                newValue = lastCashAmount = currentCashAmount;
            }

            SetLabelText(newValue);
        }
    }

    private void SetLabelText(int amount)
    {
        label.text = amount.ToString("#,0");
    }

    public bool LevelChanged(object o)
    {
        // The animation restarts from the previous target, not from the value on screen.
        this.lastCashAmount = currentCashAmount;
        this.currentCashAmount = PlayerStats.Instance.Currency;
        this.animationTimer = 0f;

        return false;
    }
}
