using UnityEngine;

public class GameCenterButton : MonoBehaviour
{
	public GameCenterButton ()
	{
	}
	
	void Start ()
	{
		// Deactivates this object and all its children when it starts, hiding the button.
		gameObject.SetActiveRecursively( false );
	}
	
	
	void Update ()
	{
	}
	
	
	void OnClick()

	{
		// Shows achievements through the binding on each click.
		GameCenterBinding.showAchievements();
	}
}
