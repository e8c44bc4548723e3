/*
 * Fills one bank list row from PurchasableManager data whenever Id is assigned. conversionCell
 * picks the conversion layout or the plain purchase layout, and the same id is handed on to the
 * child BankButtonScript. The Id setter does all the work, so conversionCell must be set before
 * Id, as BankPane does.
 */
using UnityEngine;
using System;

public class BankCell : MonoBehaviour {
	
	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private UILabel transactionTypeLabel;
	[SerializeField]
	private UILabel flavorLabel;
	[SerializeField]
	private CostLabel costLabel;
	
	[SerializeField]
	private GameObject numberBox;
	
	[SerializeField]
	private UISprite iconSprite;
	
	public bool conversionCell;
	private string id;
	
	public string Id {
		get {
			return id;
		}
		
		set {
			id = value;
			// Setting Id rebuilds every label at once, so assigning another id refreshes the whole
			// row.
			SetObjects();
		}
	}
	
	private void SetObjects() {
		
		//Setup BankButtonScript
		GetComponentInChildren<BankButtonScript>().convertButton = conversionCell;

		if(conversionCell) {	
			PurchasableManager.BusterBuckToPettyCashConversionData conversionData = PurchasableManager.Instance.GetBusterBuckConversion(Id);
			
			//Set Title and Flavor
			transactionTypeLabel.text = "CONVERT BUSTER BUCKS";
			
			costLabel.CostChanged(conversionData.busterBuckQuantity);
			numberBox.GetComponentInChildren<CostLabel>().CostChanged(conversionData.pettyCashQuantity);
			
			
			//Adjust Position
			float offsetx = costLabel.GetComponent<UILabel>().relativeSize.x * costLabel.transform.localScale.x;
			Vector3 pos = costLabel.transform.localPosition;
			pos.x += offsetx;
			numberBox.transform.localPosition = pos;
			
			//Title
			titleLabel.text = conversionData.title.ToUpper();
			
			
			//Flavor
			flavorLabel.text = conversionData.flavorText;
			
			//Icon
			iconSprite.spriteName = "gb_equip_bank_convertstack";
			
			//Script
			GetComponentInChildren<BankButtonScript>().id = conversionData.ID;

		}
		else {
			//Setup Title, Flavor and Cost
			
			PurchasableManager.BusterBuckPurchaseData purchaseData = PurchasableManager.Instance.GetBusterBuckPurchase(Id);
			

			transactionTypeLabel.text = "BUSTER BUCKS";
			// The plain purchase layout hides the second amount and leaves the icon sprite as it
			// is.
			numberBox.SetActiveRecursively(false);
			costLabel.CostChanged(purchaseData.quantity);
			titleLabel.text = purchaseData.title.ToUpper();
			flavorLabel.text = purchaseData.flavorText;
			
			
			//Script
			GetComponentInChildren<BankButtonScript>().id = purchaseData.ID;
		
		}
	}
}
