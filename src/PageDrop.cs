/*
 * Shows a page that falls at fallSpeed units per second down local y while dropping and is hidden
 * otherwise. Start hides the mesh and records the resting position three frames later. Drop
 * toggles the falling and snaps the page back to that position. The post-battle event destroys the
 * object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Controls falling page effects
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class PageDrop : MonoBehaviour
{
	[SerializeField]
	private float fallSpeed = 5;
	private Vector3 initLocalPosition;
	private bool isDropping;
	private MeshRenderer mesh;
	
	private IEnumerator Start()
	{
		BRATEVELEventManager.Instance.AddListener(TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
		mesh = GetComponent<MeshRenderer>();
		mesh.enabled = false;
		yield return null;
		yield return null;
		yield return null;
		initLocalPosition = transform.localPosition;
	}
	
	private void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
	}
	
	private void Update()
	{
		if (isDropping == true)
		{
			Vector3 tmpPos = transform.localPosition;
			tmpPos.y -= Time.deltaTime * fallSpeed;
			transform.localPosition = tmpPos;
		}
	}
	
	public void Drop(bool isDropping)
	{
		// Only a change of state acts, so repeated calls don't restart the fall. A call made
		// before Start has cached the mesh is ignored.
		if (this != null && mesh != null && this.isDropping != isDropping)
		{
			this.isDropping = isDropping;
			mesh.enabled = isDropping;
			transform.localPosition = initLocalPosition;
		}
	}
	
	private bool TransitionToPostBattle(object obj)
	{
		Destroy(gameObject);
		return false;
	}
}
