using UnityEngine;

/*----------------------------------------------------------------
*  file: CalibrationCollider.cs
*
* desc: this class provides information about the collider of the ghost trap. 
*----------------------------------------------------------------*/
public class CalibrationCollider : MonoBehaviour {
	/* flag indicating if the trap collider is colliding with the ghost */
	bool isCollidingWithGhost = false;
	public bool IsCollidingWithGhost {
		get {
			return isCollidingWithGhost;
		}
	}
	
	public void Activate(){
		gameObject.SetActiveRecursively(true);
	}
	
	public void Deactivate(){	
		// The flag is cleared on deactivation because no trigger exit arrives once the object is
		// off.
		isCollidingWithGhost = false;
		gameObject.SetActiveRecursively(false);
	}
	
	void OnTriggerEnter(Collider other){
		// Only colliders tagged as the ghost change the flag; other triggers are ignored.
		if (other.tag == GOTagDefines.GHOST_COLLIDER_TAG){
			isCollidingWithGhost = true;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag ==  GOTagDefines.GHOST_COLLIDER_TAG){
			isCollidingWithGhost = false;
		}
	}

}
