/*
 * Builds the bank list at start. It clones the hidden template cell once for each buck purchase
 * id, then once for each conversion id, and appends lastCell at the end.
 */
using UnityEngine;

public class BankPane : MonoBehaviour {
	
	private ExpandableDragPane dragPane;
	
	[SerializeField]
	private GameObject baseCell;
	[SerializeField]
	private ScrollViewCell lastCell;
	
	void Awake()
	{
		dragPane = GetComponent<ExpandableDragPane>();
		// The template stays inactive. ExpandableDragPane.AddCell reactivates each clone as it is
		// added.
		baseCell.SetActiveRecursively(false);
	}
	
	void Start()
	{
		foreach (string id in PurchasableManager.Instance.BusterBuckPurchaseIds())
		{
			GameObject go = (GameObject)Instantiate(baseCell);
			dragPane.AddCell(go.GetComponent<ScrollViewCell>());
			BankCell bc = go.GetComponent<BankCell>();
			bc.conversionCell = false;
			bc.Id = id;
		}
		
		foreach (string id in PurchasableManager.Instance.BusterBuckConversionIds())
		{
			GameObject go = (GameObject)Instantiate(baseCell);
			dragPane.AddCell(go.GetComponent<ScrollViewCell>());
			BankCell bc = go.GetComponent<BankCell>();
			bc.conversionCell = true;
			bc.Id = id;
		}
		
		dragPane.AddCell(lastCell);
	}
}
