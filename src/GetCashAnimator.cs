using UnityEngine;
using System.Collections;

/// <summary>
/// Controls the animation for getting new petty cash or new buster bucks
/// </summary>
public class GetCashAnimator : MonoBehaviour
{
	#region Member Variables
	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private UILabel amountLabel;
	[SerializeField]
	private UISprite iconSprite;
	[SerializeField]
	private GameObject landingEffects;
	
	private int currentCashAmount = 0;
	private int lastCashAmount = 0;
	private int giveCashAmount;
	private float animationTimer = 0;
	
	[SerializeField]
	private float moneyChangeDuration = 0.5f;	
	[SerializeField]
	private float movementDuration = 0.5f;
	
	//pause time
	[SerializeField]
	private float pauseAfterMoveIn = 0.5f;
	[SerializeField]
	private float pauseAfterMoneyChange = 0.7f;
	
	[SerializeField]
	private float offScreenX = 1000f;
	
	private AudioManager audioManager;
	
	//The cash to be animated in is either premium or coin
	private bool pettyCash = true;
	#endregion

	#region Unity Functions
	private void Awake()
	{		
		//Sound
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}

	/// <summary>
	/// Animates the numbers changing if needed
	/// </summary>
	private void Update()
	{
		// The count runs only while the two amounts differ. SetUp makes them equal, so nothing
		// moves until StartAnimating sets currentCashAmount to 0.
		if(currentCashAmount != lastCashAmount)
		{
			animationTimer += Time.deltaTime;
			int amount;
			
			if(animationTimer < moneyChangeDuration)
			{
				// A linear count from last to current. With last 500 and current 0, halfway
				// through 0.5 s the label shows 500 - 250 = 250.
				float amountToChange = lastCashAmount - currentCashAmount;
				amountToChange = amountToChange * animationTimer / moneyChangeDuration;
				amount = lastCashAmount - (int)amountToChange;
			}
			else
			{
				//set to to the final amount
				amount = lastCashAmount = currentCashAmount;
			}
			
			SetLabelText(amount);
		}
	}

	/// <summary>
	/// Sets the text of the label to the given amount.  Start at zero
	/// </summary>
	/// <param name='amount'>
	/// The amount of cash to show
	/// </param>
	private void SetLabelText(int amount)
	{
		// Adds thousands separators and always shows at least one digit: 12345 shows as 12,345,
		// and 0 as 0.
		amountLabel.text = amount.ToString("#,0");
	}
	#endregion

	#region External Functions
	/// <summary>
	/// Setups the values for the cash getting given
	/// </summary>
	/// <param name='amount'>
	/// The amount of cash to give
	/// </param>
	/// <param name='title'>
	/// The title for what the premium cash or petty cash was from
	/// </param>
	/// <param name='pCash'>
	/// Whether premium cash (false)  or petty cash (true) will be given
	/// </param>
	public void SetUp(int amount, string title, bool pCash)
	{
		giveCashAmount = amount;
		pettyCash = pCash;
		// Both amounts are made equal so Update leaves the label alone until the count-down
		// starts.
		lastCashAmount = currentCashAmount = amount;
		
		SetLabelText(currentCashAmount);
		
		titleLabel.text = title;
		
		if(pettyCash)
		{
			iconSprite.spriteName = "gb_gen_pettycashiconlg";
		}
		else
		{
			iconSprite.spriteName = "gb_gen_busterbucksiconlg";
		}
	}
	
	/// <summary>
	/// Animates getting the cash and adding it to the players total
	/// </summary>
	public IEnumerator StartAnimating()
	{
		//Animate in
		MoveCashAnimator(-offScreenX, 0);
		// The first move has duration 0, so it jumps off-screen left at once; this one then tweens
		// to the centre.
		MoveCashAnimator(0, movementDuration);
		
		yield return new WaitForSeconds(movementDuration);
		
		//Trigger Effects
		Trigger();
		audioManager.PlayAudio(AudioManager.CINEMATIC_IMPACT_FAST);
		
		yield return new WaitForSeconds(pauseAfterMoveIn);
		
		//Update Cash
		//does not need to call the server, server already has the new cash total
		if(pettyCash)
		{
			PlayerStats.Instance.Currency += giveCashAmount;
		}
		else
		{
			PlayerStats.Instance.PremiumCurrency += giveCashAmount;
		}
		// The shown amount counts down to zero while the player's total has already gone up.
		currentCashAmount = 0;
		animationTimer = 0;
		
		// Waits for the count-down to finish, plus a pause, before sliding off.
		yield return new WaitForSeconds(moneyChangeDuration + pauseAfterMoneyChange);
		
		//animate off
		MoveCashAnimator(offScreenX, movementDuration);
		
		yield return new WaitForSeconds(movementDuration);
	}
	#endregion
	#region Animation
	/// <summary>
	/// Animates moving the get cash animator both on and off of the screen
	/// </summary>
	/// <param name='pos'>
	/// Position on the screen that the UI will animate to
	/// </param>
	/// <param name='duration'>
	/// Duration of the animation
	/// </param>
	private void MoveCashAnimator(float pos, float duration)
	{
		Vector3 position = transform.localPosition;
		position.x = pos;
		
		// A zero duration sets the position directly instead of starting a tween.
		if(duration == 0)//instant
		{
			transform.localPosition = position;
		}
		else
		{
			TweenPosition tween = TweenPosition.Begin(gameObject, duration, position);
			tween.method = UITweener.Method.EaseIn;
			tween.steeperCurves = true;
		}
	}

	/// <summary>
	/// Trigger the shock wave and sparks effects
	/// </summary>
	private void Trigger()
	{
		landingEffects.SetActiveRecursively(true);
		
		foreach(ParticleSystem p in landingEffects.GetComponentsInChildren<ParticleSystem>())
		{
			p.Play();
		}
	}
	#endregion
}
