/*
 * Teleports the ghost in one timed sequence. A portal opens, the ghost vanishes, and it reappears
 * at a random position through a second portal. Control then passes to free motion, but only if
 * this state is still current.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GhostStatePortalling : GhostState
{
    private float portalDelay = .5f;
    private float stayInvisibleDelay = 1.0f;
    private MainScene mainScene;

    public GhostStatePortalling(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
    {
        // The scene object is looked up once, when the state is built, so an object tagged
        // MAIN_SCENE must already exist at that point.
        mainScene = GameObject.FindWithTag(GOTagDefines.MAIN_SCENE).GetComponent<MainScene>();
    }

    public override void OnEnter()
    {
        ghostAI.StartCoroutine( ShowPortal());
    }

    public override void OnExit()
    {        
    }

    public override void Update()
    {
        ghostAI.LookAtCamera();
    }
    
    private IEnumerator ShowPortal()
    {
        mainScene.EnablePortal(true);
        yield return new WaitForSeconds(portalDelay);

        // The portal stays open for portalDelay before the ghost hides, and then for another
        // stayInvisibleDelay.
        ghostAI.SetVisible(false);
        yield return new WaitForSeconds(stayInvisibleDelay);
        mainScene.EnablePortal(false);
        
        // The move happens while the portal is closed and the ghost is invisible.
        ghostAI.gameObject.transform.localPosition = RandomizeGhostPosition();
        mainScene.EnablePortal(true);
        yield return new WaitForSeconds(portalDelay);
        ghostAI.SetVisible(true);

        yield return new WaitForSeconds(portalDelay);
        mainScene.EnablePortal(false);

        // The state may have been changed during the waits; this check keeps that from being
        // overridden.
        if( ownerFSM.CurrentState == this)
        {
            ghostAI.TransitionToFreeMotion();
        }
    }
}
