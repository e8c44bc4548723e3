using UnityEngine;

//Add to the same GO with a UILabel attached to show Ghost health as text
public class HealthLabel : BRATEVELBehaviour
{
	public string statsTag;
	
	private UILabel labelScript = null;
	
	private CommonStats commonStats = null;
	
	public override void Init()
	{
		labelScript = gameObject.GetComponent<UILabel>();	
		// Needs an object carrying statsTag with a CommonStats component, found once in Init.
		commonStats = GameObject.FindGameObjectWithTag(statsTag).GetComponent<CommonStats>();
	}
	
	private void Update()
	{
		if(commonStats != null)
		{		
			// The cast truncates, so 0.9 health shows as 0.
			labelScript.text = ((int)commonStats.Health).ToString();
		}
	}
}
