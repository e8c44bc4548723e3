/*
 * Sweeps the object from startPos to endPos over three seconds, then snaps it back.
 */
using UnityEngine;

public class RadarWipeEffect : MonoBehaviour {

	[SerializeField]
	private Vector3 startPos=new Vector3(-10f,0f,0f);
	[SerializeField]
	private Vector3 endPos=new Vector3(10f,0f,0f);

	private string callWhenFinishedDelegateName="RadarWipeDone";

	public void PerformWipe ()
	{
		TweenPosition tp=TweenPosition.Begin(gameObject,3f,endPos);
		tp.eventReceiver=gameObject;
		tp.callWhenFinished=callWhenFinishedDelegateName;
		// Setting from after Begin makes each wipe start at startPos, wherever the object is.
		tp.from=startPos;
	}
	
	private void RadarWipeDone(){
		transform.localPosition=startPos;
	}
}
