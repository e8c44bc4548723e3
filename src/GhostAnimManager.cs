using UnityEngine;
using System;

/// <summary>
/// Ghost-specific clip names; each Next helper rotates through its array using its own index.
/// </summary>
[Serializable]
public class GhostAnimManager : BaseGhostAnimManager
{

    //This is the string animation for when this ghost is Idle
    //but she is not floating/hovering... she is on the ground
    [SerializeField]
    private string animClipIdleStationary = null;

    //Intro ghost quote / react animations
    [SerializeField]
    private string[] introReactClips = null;
    
	[SerializeField]
	private string[] hitClips;
    //Melee Attack for when they ghost hits Buster with their forks
	[SerializeField]
	private string[] meleeAttackClips;
    private int meleeAttackClipIndex = 0;
    //Animation that plays before the ghost ninjas troughh the screen for a melee attack
    [SerializeField]
    private string[] chargeAttackClips = null;
    //Rage animation
    [SerializeField]
    private string[] rangeAttackClips = null;
    //Throw projectile
    [SerializeField]
    private string[] projectileAttackClips = null;
    private int chargeAttackClipIndex = 0;
    private int rangedAttackClipIndex = 0;
    private int projectileAttackClipIndex = 0;

    //Animation for the Idle ghost behind the trap
    [SerializeField]
    private string docileClip = null;
    [SerializeField]
    private string trapClip = null;
    [SerializeField]
    private string introClip = null;

    private int hitClipIndex = 0;

    public override void Init(Animation anim)
	{
		base.Init(anim);
        //Just make the attack animations loop until they are repalced in c
        foreach (string attackClip in chargeAttackClips)
		{
			GhostAnim[attackClip].wrapMode = WrapMode.Loop;
		}
		
		GhostAnim[trapClip].wrapMode = WrapMode.Loop;
	}
    public void PlayStationary()
    {
        GhostAnim.CrossFade(animClipIdleStationary);
    }
    //This is just to play the animation the ghost does when she is shrugging 
    //and acting docile (like a sheep)
    public void PlayPreTrapped()
    {
        GhostAnim.CrossFade(docileClip);
    }
    //This is just for the trap animation
    public void PlayTrapped()
    {
        // Avoids restarting the trap loop when called every frame.
        if (!GhostAnim.IsPlaying(trapClip))
        {
            GhostAnim.CrossFade(trapClip);
        }
    }
    /********  PLAY ANIMATION CLIPS *********/
    public float PlayIntro()
    {
        GhostAnim.CrossFade(introClip);

        // Returns the clip length so callers can time the next step.
        return GhostAnim[introClip].length;
    }

    public void PlayHit()
    {
        if (!IsHitClipPlaying())
        {
            // A new hit clip starts only once the current hit clip has finished, so rapid hits
            // don't restart it.
            GhostAnim.CrossFade(NextHitAnimClip());
        }
    }

    public float PlayIntroReact()
    {
        string introClipString = RandomReactClip();
        if (!string.IsNullOrEmpty(introClipString))
        {
            return PlayAnimationClipHelper(introClipString);
        }
        return 0.0f;
    }

    public float PlayMeleeAttack()
    {
        return PlayAnimationClipHelper(NextMeleeAttackAnimClip());
    }
    public float PlayRangedAttack()
    {
        return PlayAnimationClipHelper(NextRangedAttackAnimClip());
    }
    public float PlayProjectileAttack()
    {
        return PlayAnimationClipHelper(NextProjectileAttackAnimClip());
    }
    public float PlayAttackCharge()
    {
        return PlayAnimationClipHelper(NextChargeAttackAnimClip());
    }
    /***********  GETTERS private ***********/
    private string NextHitAnimClip()
    {
        return NextAnimClipHelper(ref hitClipIndex, hitClips);
    }
    
    protected string NextMeleeAttackAnimClip()
    {
        return NextAnimClipHelper(ref meleeAttackClipIndex, meleeAttackClips);
    }
    private string NextChargeAttackAnimClip()
    {
        return NextAnimClipHelper(ref chargeAttackClipIndex, chargeAttackClips);
    }
    private string NextRangedAttackAnimClip()
    {
        return NextAnimClipHelper(ref rangedAttackClipIndex, rangeAttackClips);
    }
    private string NextProjectileAttackAnimClip()
    {
        return NextAnimClipHelper(ref projectileAttackClipIndex, projectileAttackClips);
    }
    
    private string RandomReactClip()
    {
        if (introReactClips.Length > 0)
        {
            // Both bounds are passed as inclusive, so each react clip can be picked.
            return introReactClips[NGUITools.RandomRange(0, introReactClips.Length - 1)];
        }
        else
        {
            return null;
        }
    }

    private bool IsHitClipPlaying()
    {
        return IsClipPlaying(hitClips);
    }
}
