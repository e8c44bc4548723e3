/*
 * Debug button adding the configured amount to regular currency when isPettyCash is set, otherwise
 * to premium currency; a negative amount subtracts.
 */
using UnityEngine;

public class DebugGiveCurrency : MonoBehaviour 
{
	[SerializeField]
	private int amount; 
	
	[SerializeField]
	private bool isPettyCash;

	private PlayerStats player;

	// Use this for initialization
	void Start () 
	{
		player = PlayerStats.Instance;
	}

	private void OnClick()
	{
		if (isPettyCash)
		{
			player.Currency += amount;
		}
		else 
		{
			player.PremiumCurrency += amount;
		}
	}
}
