/*
 * Makes every PageDrop under this object drop while the tagged parent's clip is inside its window
 * and stop otherwise. parentGO is found by tag before base.Start uses it.
 */
using UnityEngine;

public class BookPageAnimationFollower : BaseAnimationFollower {
	PageDrop[]	pages;
	
	[SerializeField]
	string parentTag = "Ghost";
	
	protected override void Start () {
		parentGO = GameObject.FindGameObjectWithTag( parentTag );
		pages = gameObject.GetComponentsInChildren<PageDrop>();
		base.Start();
	}
	
	protected override void EnableComponent() {
		DropPages( true );
	}
	
	protected override void DisableComponent() {
		DropPages( false );
	}
	
	void DropPages(bool isDropping) {
		foreach( PageDrop page in pages ) {
			page.Drop( isDropping );
		}
	}
}
