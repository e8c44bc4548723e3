/*
 * Rocks the object in a loop: a tween to -179 on Z, then one from -181 back to 0, each lasting
 * half of duration and each naming the other as its finish callback.
 */
using UnityEngine;

public class NewsPaperRotation : MonoBehaviour
{
	[SerializeField] float duration = 0.15f;

	private TweenRotation tweenRotation;
	private Vector3 firstRotation = new Vector3(0f, 0f, -179);
	private Vector3 secondRotation = new Vector3(0f, 0f, -181);

	void Start ()
	{
		InitRotation();
	}

	void InitRotation()
	{
		tweenRotation = TweenRotation.Begin(gameObject, duration/2, Quaternion.Euler(firstRotation));
		tweenRotation.eventReceiver = gameObject;
		// The callback is found by method name on eventReceiver, so renaming either method breaks
		// the loop.
		tweenRotation.callWhenFinished = "SecondRotation";
	}

	void SecondRotation()
	{
		tweenRotation = TweenRotation.Begin(gameObject, duration/2, Quaternion.Euler(Vector3.zero));
		tweenRotation.from = secondRotation;
		tweenRotation.eventReceiver = gameObject;
		tweenRotation.callWhenFinished = "InitRotation";

	}

	void TweenScaleDone ()
	{
		tweenRotation.enabled = false;
		transform.localRotation = Quaternion.identity;
	}

}
