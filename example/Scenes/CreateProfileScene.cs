// Profile creation (after the tutorial battle, or to edit the profile): the name field, the avatar carousel
// with its swipe area, large picture and page dots, and the confirm button.
using System.Collections.Generic;
using UnityEngine;

public static class CreateProfileScene {
	// The avatars of the carousel; FinishPlayerCreation keeps the last two characters of the centred one.
	static readonly string[] Avatars = { "gb_call_Avatar01", "gb_call_Avatar02", "gb_call_Avatar03", "gb_call_Avatar04", "gb_call_Avatar05", "gb_call_Avatar06" };

	[Scene("CreateProfileScene")]
	static void Create() {
		// StartPlayerCreation wakes first: it sets the carousel's starting index before the carousel's Awake reads it.
		GameObject root = Build.Object("ProfileCreation");
		StartPlayerCreation start = Build.Add<StartPlayerCreation>(root);

		// The field shows its text in its own label; the name is read back from that label, trimmed on submit.
		GameObject field = Build.Object("NameInput", root);
		UILabel nameLabel = Build.Label("Label", field);
		UIInput input = Build.Add<UIInput>(field);
		Build.Add<CopyInputToLabel>(field, "copyTo", nameLabel);
		field.AddComponent<BoxCollider>();

		GameObject carousel = Build.Object("AvatarPanel", root);
		List<GameObject> items = new List<GameObject>();
		foreach (string avatar in Avatars) {
			GameObject item = Build.Object("Avatar", carousel);
			Build.Sprite("Sprite", item, avatar);
			items.Add(item);
		}
		SnapPanel snapPanel = Build.Add<SnapPanel>(carousel, "items", items);
		Build.Set(start, "input", input, "snapPanel", snapPanel);

		GameObject swipe = Build.Object("AvatarSwipe", root);
		Build.Add<SwipeScript>(swipe, "receiver", carousel, "leftFunctionName", "MoveLeft", "rightFunctionName", "MoveRight",
			"upFunctionName", "", "downFunctionName", "");
		swipe.AddComponent<BoxCollider>();

		GameObject large = Build.Object("AvatarLarge", root);
		Build.Sprite("Sprite", large);
		Build.Add<ImageChanger>(large, "snapPanel", snapPanel);
		Build.Add<UIPagination>(Build.Object("Pagination", root), "reference", snapPanel);

		GameObject confirm = Build.Object("ConfirmButton", root);
		Build.Add<FinishPlayerCreation>(confirm, "playerName", nameLabel, "avatarPanel", snapPanel);
		confirm.AddComponent<BoxCollider>();
	}
}
