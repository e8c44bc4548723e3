using UnityEngine;

//Add to the same GO with a UISlider attached to show Ghost health with a slider
public class HealthSlider : BRATEVELBehaviour
{	
	public string statsTag;
	
	[SerializeField]
	private UISlider sliderScript = null;
	
	private CommonStats commonStats = null;
	
	private float healthBarAnimTime = 0f;
	
	[SerializeField]
	private float healthBarAnimDelay = 0f;
	
	[SerializeField]
	private float healthBarAnimSpeed = 0f;
	
	private float lastHealth = 0f;
	
	[SerializeField]
	private UISprite thumb = null;
	
	//Time (relative to total bar animation time) to hide thumb before the bar stops moving.
	[SerializeField]
	private float hideThumbAtTime = 0.3f;
	
	private void Start()
	{
		Vector2 fullSize = sliderScript.fullSize;
		// Only the width is scaled by NoScaleSprite.globalScale; the height is kept.
		sliderScript.fullSize = new Vector2(fullSize.x * NoScaleSprite.globalScale, fullSize.y);
	}
	
	public override void Init()
	{
		commonStats = GameObject.FindGameObjectWithTag(statsTag).GetComponent<CommonStats>();
		// The bar's target starts at the current fraction, so no drop is animated at start.
		lastHealth = commonStats.HealthPercentage();
		ShowThumb(false);
	}
	
	private void Update()
	{
		if(commonStats != null)
		{
			float currHealthPercentage = commonStats.HealthPercentage();

			
			//If health is different from last health, interpolate between them, otherwise just set Health Bar to current health percentage.
			if(sliderScript.sliderValue != lastHealth)
			{
				
				// Shows the thumb only on the first frame of a movement, while the timer still
				// equals the delay.
				if(healthBarAnimTime == healthBarAnimDelay)
				{
					ShowThumb(true);
				}
				else if(healthBarAnimTime > hideThumbAtTime)
				{
					ShowThumb(false);
				}
				
				healthBarAnimTime += Time.deltaTime;
				// t grows every frame. Once healthBarAnimTime * healthBarAnimSpeed reaches 1, Lerp
				// returns lastHealth exactly and the equality test above ends the movement.
				sliderScript.sliderValue = Mathf.Lerp(sliderScript.sliderValue, lastHealth, healthBarAnimTime * healthBarAnimSpeed);
			}
			else
			{
				ShowThumb(false);
				
				healthBarAnimTime = healthBarAnimDelay;
				// A new target is picked up only after the bar has settled, and only when it is
				// lower, so healing never raises the bar.
				if(lastHealth > currHealthPercentage)
				{
					lastHealth = currHealthPercentage;
				}
			}
		}
	}
	
	private void ShowThumb(bool isShown)
	{
		if(thumb != null)
		{
			thumb.enabled = isShown;
		}
	}
}
