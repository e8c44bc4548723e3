/*
 * Shows the player's premium currency in a UILabel and counts it from the old to the new amount
 * over animationDuration seconds. BucksChanged, subscribed in Start and detached in OnDestroy,
 * records both amounts and resets the timer, and Update then interpolates until the timer runs
 * out.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class BucksLabel : MonoBehaviour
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
        this.currentCashAmount = this.lastCashAmount = PlayerStats.Instance.PremiumCurrency;
        SetLabelText(currentCashAmount);

        BRATEVELEventManager.Instance.AddListener(BucksChanged, BRATEVELEventDefines.PREMIUM_CURRENCY_CHANGED);
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(BucksChanged, BRATEVELEventDefines.PREMIUM_CURRENCY_CHANGED);
    }

    private void Update()
    {
        if (this.currentCashAmount != this.lastCashAmount)
        {
            this.animationTimer += Time.deltaTime;

            int newValue;

            // For example, with last 100, current 300, duration 0.5 and timer 0.25, the 200
            // difference scales to 100 and the label shows 200, since the int cast truncates.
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

    public bool BucksChanged(object o)
    {
        // A change that arrives mid-animation restarts from the previous target, not from the
        // value on screen.
        this.lastCashAmount = currentCashAmount;
        this.currentCashAmount = PlayerStats.Instance.PremiumCurrency;
        this.animationTimer = 0f;

        return false;
    }
}
