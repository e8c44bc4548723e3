/*
 * Toggles the noise controller found under the AR camera tag on and off as the base follower
 * reports the tagged parent's clip entering or leaving its window. Both lookups run before
 * base.Start, which searches parentGO.
 */
using UnityEngine;

public class ARCameraShakeAnimationFollower : BaseAnimationFollower {
	ARCameraNoiseController noiseController;
	
	[SerializeField]
	string parentTag = "Ghost";
	
	protected override void Start () {
		parentGO = GameObject.FindGameObjectWithTag( parentTag );
		noiseController = GameObject.FindGameObjectWithTag(GOTagDefines.AR_CAMERA).GetComponentInChildren<ARCameraNoiseController>();
		base.Start();
	}
	
	protected override void EnableComponent() {
		noiseController.EnableNoise( true );
	}
	
	protected override void DisableComponent() {
		noiseController.EnableNoise( false );
	}
}
