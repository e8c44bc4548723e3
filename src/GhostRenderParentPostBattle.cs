/*
 * While alive, listens for SHOW_GHOST_POST_BATTLE. On that event it reparents the tagged ghost
 * under this object and sets the alpha of the first child MeshRenderer's material from the ghost's
 * transparency percentage.
 */
using UnityEngine;

public class GhostRenderParentPostBattle : MonoBehaviour {

	// Use this for initialization
	void Start () {
        BRATEVELEventManager.Instance.AddListener(ShowGhostPostBattle, BRATEVELEventDefines.SHOW_GHOST_POST_BATTLE);
	}

    void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(ShowGhostPostBattle, BRATEVELEventDefines.SHOW_GHOST_POST_BATTLE);
    }

    private bool ShowGhostPostBattle(object obj)
    {
        GameObject ghost = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
        ghost.transform.parent = gameObject.transform;
        MeshRenderer mRender = gameObject.GetComponentInChildren<MeshRenderer>();
        Color col = mRender.material.color;
        // Maps a percentage to alpha. For example, a TransparencyPercentage of 25 gives alpha 1 -
        // 0.25 = 0.75, and 100 gives fully transparent.
        col.a = 1.0f - (ghost.GetComponentInChildren<GhostStats>().TransparencyPercentage / 100.0f);
        mRender.material.color = col;
        return false;
    }
}
