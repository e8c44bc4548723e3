/*
 * Fades its own color to white over 0.2 seconds when a collider enters its trigger.
 */
using UnityEngine;

public class ProgressBarNumber : MonoBehaviour {

	
	void OnTriggerEnter (Collider other) {
		
		TweenColor.Begin(gameObject, 0.2f, Color.white);	
	}
	
}
