/*
 * A button component whose Start and Update are empty, so it adds no behaviour of its own.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {
	
	private void Start () {
		
	}
	
	private void Update() {
		
	}
}
