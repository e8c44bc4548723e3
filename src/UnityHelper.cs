using UnityEngine;

/// <summary>
/// Lets plain classes run coroutines: they start them on this component, which lives on the
/// persistent managers object.
/// </summary>
public class UnityHelper : MonoBehaviour {
	
	private static UnityHelper instance;
	
	public static UnityHelper Instance {
		get { return instance; }
	}
	
	private void Awake() {
		instance = this;
	}
}
