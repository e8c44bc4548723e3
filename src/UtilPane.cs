/*
 * Builds the utilities list in Start. It makes one clone of the hidden template for each power-up
 * purchase id, adds it to the drag pane and gives it that id, then appends the fixed last cell at
 * the end.
 */
using UnityEngine;

public class UtilPane : MonoBehaviour {
	
	[SerializeField]
	private GameObject baseCell;
	
	[SerializeField]
	private ScrollViewCell lastCell;
	
	private ExpandableDragPane dragPane;
	
	private void Awake() {
		dragPane = GetComponent<ExpandableDragPane>();
		baseCell.SetActiveRecursively(false);
	}
	
	private void Start() {
		
		foreach(string id in PurchasableManager.Instance.PowerUpPurchaseIds()) {
			
			GameObject temp = (GameObject)Instantiate(baseCell);
			dragPane.AddCell(temp.GetComponent<ScrollViewCell>());
			
			UtilCell cell = temp.GetComponent<UtilCell>();
			cell.Id = id;
		}
		
		dragPane.AddCell(lastCell);
	}
}
