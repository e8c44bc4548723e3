// The headquarters' equipment screen: three tabs (gear, utilities, bank) whose panes are filled from hidden cell
// templates, the purchase overlay with its insufficient-funds pane, the wallet, the "upgrade your gear" notice
// and the button back to the map.
using UnityEngine;

public static class EquipmentScene {
	[Scene("EquipmentScene")]
	static void Create() {
		GameObject root = Build.Object("Equipment");
		Build.Add<UISprite>(Build.BackToMap(root, "EquipmentScene"));
		Wallet(root);

		UpgradeOverlay overlay = Overlay(root);
		GameObject panes = Build.Object("Panes", root);
		GameObject tabs = Build.Object("Tabs", root);
		PaneSwapButton gearTab = Tab(tabs, "Gear", 0);
		PaneSwapButton utilTab = Tab(tabs, "Util", 1);
		utilTab.gameObject.AddComponent<UtilPaneButton>();
		Build.Label("NewUtilArrow", utilTab.transform.parent.gameObject, "NEW").gameObject.AddComponent<NewUtilArrow>();
		PaneSwapButton bankTab = Tab(tabs, "Bank", 2);

		ExpandableDragPane gearPane = Pane<GearPane>(panes, "GearPane", GearCell(overlay));
		ExpandableDragPane utilPane = Pane<UtilPane>(panes, "UtilPane", UtilCell());
		ExpandableDragPane bankPane = Pane<BankPane>(panes, "BankPane", BankCell());
		// The tab swap plays the menu click through MenuButtonSound; the cover blocks touches while panes move.
		panes.AddComponent<MenuButtonSound>();
		panes.AddComponent<BoxCollider>().enabled = false;
		PaneSwapScript swap = Build.Add<PaneSwapScript>(panes, "paneList", new object[] { gearPane, utilPane, bankPane },
			"buttons", new object[] { gearTab, utilTab, bankTab },
			"foreground", Build.Add<UISprite>(Build.Object("Foreground", panes), "color", Color.clear),
			"responder", panes, "functionName", "Play");

		FundsPane(root, overlay, swap);
		UpgradeNotice(root);
	}

	// The player's cash and bucks; the profile shows them too.
	public static void Wallet(GameObject parent) {
		GameObject wallet = Build.Object("Wallet", parent);
		Build.Label("Cash", wallet).gameObject.AddComponent<CashLabel>();
		Build.Label("Bucks", wallet).gameObject.AddComponent<BucksLabel>();
	}

	// A tab: its sprite, and the button under it (PaneSwapButton swaps the sprites of the tab it is under).
	static PaneSwapButton Tab(GameObject tabs, string name, int index) {
		GameObject tab = Build.Object(name + "Tab", tabs);
		Build.Add<UISprite>(tab, "spriteName", "gb_equip_tab_" + name.ToLower() + "_active");
		return Build.Add<PaneSwapButton>(Button(tab, name + "TabButton"), "index", index);
	}

	// A drag pane with its cell template and the fixed cell that ends its list.
	static ExpandableDragPane Pane<T>(GameObject panes, string name, GameObject cell) where T : MonoBehaviour {
		GameObject pane = Build.Object(name, panes);
		cell.transform.parent = pane.transform;
		ExpandableDragPane dragPane = pane.AddComponent<ExpandableDragPane>();
		Build.Add<T>(pane, "baseCell", cell, "lastCell", Build.Object(name + "End", pane).AddComponent<ExpandableCell>());
		return dragPane;
	}

	// A cell template (tapped to expand, dragged to scroll) with the arrow that turns as it expands.
	static GameObject Cell(string name) {
		GameObject cell = Build.Object(name);
		cell.AddComponent<BoxCollider>();
		Build.Add<ExpandableCell>(cell, "arrow", Build.Sprite("Arrow", cell));
		return cell;
	}

	static CostLabel Cost(GameObject parent, string name) {
		return Build.Label(name, parent).gameObject.AddComponent<CostLabel>();
	}

	static GameObject GearCell(UpgradeOverlay overlay) {
		GameObject cell = Cell("GearCell");
		GameObject bar = Build.Object("LevelBar", cell);
		GameObject fill = Build.Sprite("Fill", bar).gameObject;
		Build.Add<GearCell>(cell, "titleLabel", Build.Label("Title", cell), "statsLabel", Build.Label("Stats", cell), "flavorLabel", Build.Label("Flavor", cell),
			"icon", Build.Sprite("Icon", cell),
			"levelBar", Build.Add<LevelBar>(bar, "levelBar", fill),
			"costLabel", Cost(cell, "Cost"));
		Build.Add<UpgradeButton>(Button(cell, "UpgradeButton"), "overlay", overlay);
		return cell;
	}

	static GameObject UtilCell() {
		GameObject cell = Cell("UtilCell");
		// The owned count beside the title; PowerUpTracker keeps it up to date.
		GameObject count = Build.Object("Count", cell);
		Build.Label("Label", count).gameObject.AddComponent<PowerUpTracker>();
		GameObject locked = Build.Object("Locked", cell);
		Build.Label("UnlockLevel", locked);
		Build.Add<UtilCell>(cell, "titleLabel", Build.Label("Title", cell), "statsLabel", Build.Label("Stats", cell), "flavorLabel", Build.Label("Flavor", cell),
			"numberContainer", count, "icon", Build.Sprite("Icon", cell), "foreground", locked);
		Button(cell, "BuyUtilButton").AddComponent<UtilButtonScript>();
		Cost(cell, "Cost");
		return cell;
	}

	static GameObject BankCell() {
		GameObject cell = Cell("BankCell");
		// The petty cash a conversion gives, beside its cost in bucks.
		GameObject cash = Build.Object("Cash", cell);
		Cost(cash, "Amount");
		Build.Add<BankCell>(cell, "titleLabel", Build.Label("Title", cell), "transactionTypeLabel", Build.Label("Type", cell), "flavorLabel", Build.Label("Flavor", cell),
			"costLabel", Cost(cell, "Cost"), "numberBox", cash, "iconSprite", Build.Sprite("Icon", cell));
		Button(cell, "BuyBankButton").AddComponent<BankButtonScript>();
		return cell;
	}

	// The purchase confirmation: the upgrade's title, picture and new level, the stamp with its particles and the
	// tap that closes it.
	static UpgradeOverlay Overlay(GameObject root) {
		GameObject overlay = Build.Object("UpgradeOverlay", root);
		GameObject stamp = Build.Object("Stamp", overlay);
		Build.Sprite("StampSprite", stamp);
		GameObject effects = Build.Object("Effects", overlay);
		Build.Object("Sparks", effects).AddComponent<ParticleSystem>();
		effects.SetActiveRecursively(false);
		Build.Add<CallOnClick>(Button(overlay, "TapToClose"), "target", overlay, "functionName", "Close");
		return Build.Add<UpgradeOverlay>(overlay, "stamp", stamp, "effects", effects,
			"numberSprite", Build.Sprite("Level", overlay),
			"upgradeImageSprite", Build.Sprite("Picture", overlay),
			"upgradeTitleLabel", Build.Label("Title", overlay));
	}

	// The insufficient-funds pane: one button (OK) or two (cancel, and continue to the bank tab).
	static void FundsPane(GameObject root, UpgradeOverlay overlay, PaneSwapScript swap) {
		GameObject pane = Build.Object("FundsPane", root);
		GameObject single = Build.Object("SingleButton", pane);
		Build.Add<NoFundsCancelButton>(Button(single, "OkButton"), "overlay", overlay);
		GameObject two = Build.Object("DoubleButton", pane);
		Build.Add<NoFundsCancelButton>(Button(two, "CancelButton"), "overlay", overlay);
		Build.Add<NoFundsContinueButton>(Button(two, "ContinueButton"), "overlay", overlay, "swapScript", swap);
		Build.Set(overlay, "fundsPane", pane, "singleButton", single, "doubleButton", two,
			"fundsTopLabel", Build.Label("Top", pane), "fundsBottomLabel", Build.Label("Bottom", pane));
	}

	// The "upgrade your gear" notice, hidden until UpgradeGearPopupManager shows it; its buttons close it.
	static void UpgradeNotice(GameObject root) {
		GameObject manager = Build.Object("UpgradeNotice", root);
		GameObject popup = Build.Object("Popup", manager);
		Build.Add<UILabel>(popup, "text", "UPGRADE YOUR GEAR");
		Build.Add<PopupCancelButtonClick>(Button(popup, "NoticeOkButton"), "eventName", BRATEVELEventDefines.UPGRADE_NOTICE_OK, "objectToDisableOnClick", popup);
		Build.Add<PopupCancelButtonClick>(Button(popup, "NoticeCancelButton"), "eventName", BRATEVELEventDefines.UPGRADE_NOTICE_CANCEL, "objectToDisableOnClick", popup);
		popup.SetActiveRecursively(false);
		Build.Add<UpgradeGearPopupManager>(manager, "popup", popup);
	}

	static GameObject Button(GameObject parent, string name) {
		GameObject button = Build.Object(name, parent);
		Build.Add<UISprite>(button);
		button.AddComponent<BoxCollider>();
		return button;
	}
}
