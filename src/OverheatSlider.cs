/*
 * Moves a UI slider toward the remaining share of beam overheat time, easing the bar each frame
 * and resetting the easing timer once the bar reaches its target.
 */
using UnityEngine;

public class OverheatSlider : MonoBehaviour
{
	private UISlider sliderScript = null;
	private BeamButtonClick overheatController = null;

	private float barAnimTime = 0f;
	private float barAnimSpeed = 0.3f;
	
	private void Start()
	{		
		sliderScript = (UISlider) GetComponent(typeof(UISlider));
		overheatController = GameObject.Find(GONameDefines.BATTLE_UI_NAME).GetComponentInChildren<BeamButtonClick>();
	}
	
	private void Update()
	{
		float currTimePercentage = 1 - overheatController.OverheatTimeNormalized;
		
		if(sliderScript.sliderValue != currTimePercentage)
		{
			barAnimTime += Time.deltaTime;
			// Once barAnimTime times 0.3 reaches 1, after about 3.3 seconds, Lerp returns the
			// target exactly, so the else branch can reset the timer.
			sliderScript.sliderValue = Mathf.Lerp(sliderScript.sliderValue, currTimePercentage, barAnimTime * barAnimSpeed);
		}
		else
		{
			barAnimTime = 0f;
		}
	}
}
