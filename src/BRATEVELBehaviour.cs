using UnityEngine;

/// <summary>
/// Base component with an explicit set-up hook. Nothing calls Init by itself: the owner of a scene
/// (RootBattleScript, PreloadManager) calls it in the order it needs.
/// </summary>
public class BRATEVELBehaviour : MonoBehaviour {
	
	public virtual void Init() {
	}
}
