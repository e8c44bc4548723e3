using UnityEngine;

public class StartPlayerCreation : MonoBehaviour {

	[SerializeField]
	private UIInput input;
	
	[SerializeField]
	private SnapPanel snapPanel;

	// Use this for initialization
	void Awake () 
	{
		// In the tutorial, fields keep their defaults; otherwise they are filled from the saved
		// profile for editing.
		if (!PlayerStats.Instance.TutorialMode)
		{
			input.text = PlayerStats.Instance.PlayerName;
			snapPanel.startingIndex = PlayerStats.Instance.AvatarImageIndex;
		}
	}
}
