/*
 * Shows one power-up pack. Setting Id looks up its purchase data and fills in the labels, quantity
 * count, icon, lock overlay, buy button id, cost and tracker name. numberLabel is found in Awake,
 * so Id must be set after Awake has run.
 */
using UnityEngine;

public class UtilCell : MonoBehaviour {

	
	[SerializeField]
	private UILabel titleLabel;
	
	[SerializeField]
	private UILabel statsLabel;
	
	[SerializeField]
	private UILabel flavorLabel;
	
	[SerializeField]
	private GameObject numberContainer;
	
	private UILabel numberLabel;
	
	[SerializeField]
	private UISprite icon;
	
	[SerializeField]
	private GameObject foreground;
	
	private bool locked = false;
	
	private string id;
	
	public string Id {
		get { return id; }
		set { id = value; SetObjectsForUtil(); }
	}
	
	private void Awake() {
		numberLabel = numberContainer.GetComponentInChildren<UILabel>();
	}
	
	private void SetObjectsForUtil() {
		
		PurchasableManager.PowerUpPurchaseData purchaseData = PurchasableManager.Instance.GetPowerUpPurchase(Id);
		
		string powerUpName = purchaseData.powerUpName;
		
		titleLabel.text = purchaseData.displayName.ToUpper();
		statsLabel.text = PlayerStats.Instance.PowerUps.GetPowerUpDescription(powerUpName);
		flavorLabel.text = PlayerStats.Instance.PowerUps.GetPowerUpFlavorText(powerUpName);
		numberLabel.text = PlayerStats.Instance.PowerUps.GetPowerUpQuantity(powerUpName).ToString("0");
		
		// Places the count container 10 units to the right of the title's scaled width, so a title
		// at x 20 that is 100 wide gives x 130.
		float tempWidth = titleLabel.relativeSize.x * titleLabel.transform.localScale.x + 10.0f;
		Vector3 tempPos = numberContainer.transform.localPosition;
		tempPos.x = titleLabel.transform.localPosition.x + tempWidth;
		numberContainer.transform.localPosition = tempPos;
		
		string spriteName = "gb_equip_utilities_";
		
		// Only Stun and Bomb get an icon, and a quantity above 1 picks the three-pack art; any
		// other name leaves just the prefix.
		if(purchaseData.powerUpName == "Stun") {
			if(purchaseData.quantity > 1) {
				spriteName += "stasisbeam3pkicon";	
			} else {
				spriteName += "stasisbeamicon";
			}
		} else if(purchaseData.powerUpName == "Bomb") {
			if(purchaseData.quantity > 1) {
				spriteName += "protonbomb3pkicon";
			} else {
				spriteName += "protonbombicon";
			}
		}
		
		icon.spriteName = spriteName;
		
		
		locked = purchaseData.Locked;
		// A locked pack marks the cell locked, shows the foreground with the unlock level and
		// hides the count.
		if(locked) {
			GetComponent<ExpandableCell>().Locked = true;
			foreground.SetActiveRecursively(true);
			foreground.GetComponentInChildren<UILabel>().text = purchaseData.UnlockLevel.ToString();
			numberLabel.enabled = false;
		} else {
			numberLabel.enabled = true;
			foreground.SetActiveRecursively(false);
		}
		
		GetComponentInChildren<UtilButtonScript>().Id = purchaseData.ID;
		
		GetComponentInChildren<CostLabel>().CostChanged(purchaseData.cost);
		
		GetComponentInChildren<PowerUpTracker>().UtilName = powerUpName;
		
	}
}
