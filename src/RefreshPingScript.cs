/*
 * Expanding ping that plays each time map markers finish loading. On MAP_MARKERS_LOADED it resets
 * to zero scale and enables itself and its collider. Update then grows x and y at a speed that
 * keeps increasing until x passes scaleTo, and FinishScale disables both again.
 */
using UnityEngine;

public class RefreshPingScript : MonoBehaviour {
	bool animating = false;
	float velocity;

	[SerializeField] float scaleTo = 3000;
	[SerializeField] float initialVelocity = 0.1f;
	[SerializeField] float acceleration = 0.08f;

	// Use this for initialization
	void Start () {
		BRATEVELEventManager.Instance.AddListener (MapLoaded, BRATEVELEventDefines.MAP_MARKERS_LOADED);
		velocity = initialVelocity;
	}

	void OnDestroy () {
		BRATEVELEventManager.Instance.DetachListener (MapLoaded, BRATEVELEventDefines.MAP_MARKERS_LOADED);
	}
	
	// Update is called once per frame
	void Update () {
		if (animating) {
			if (transform.localScale.x > scaleTo) {
				FinishScale ();
			} else {
				Vector3 growth = transform.localScale;
				growth.x += velocity * Time.deltaTime;
				growth.y += velocity * Time.deltaTime;
				transform.localScale = growth;
				velocity += acceleration * Time.deltaTime;
			}
		}
	}
	
	bool MapLoaded (object mapLoaded) {
		// Resetting first makes a ping that is still running start again from zero with the
		// initial velocity.
		FinishScale(); //In case something went wrong
		
		enabled = true;
		GetComponent<SphereCollider>().enabled = true;

		animating = true;
		
		return false;
	}
	
	void FinishScale () {
		animating = false;
		// Disabling the component stops Update until the next event turns it back on.
		enabled = false;
		GetComponent<SphereCollider>().enabled = false;

		velocity = initialVelocity;
		transform.localScale = new Vector3(0, 0, 1);
	}
}
