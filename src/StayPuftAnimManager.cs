/*
 * Keeps one serialized list of clip names per action, such as arm attacks, reactions, death, taunt
 * and two idle moods. Each list has its own index. Each Play method takes the next name through
 * the base NextAnimClipHelper and returns what PlayAnimationClipHelper returns. Init runs the base
 * setup first and then calls ChangeAnimationsSpeed(true).
 */
using UnityEngine;

[System.Serializable]
public class StayPuftAnimManager : BaseGhostAnimManager
{
	[SerializeField]
	private string[] leftArmAttackClips;
    /// <summary>
    /// Each list has its own index, passed by ref to NextAnimClipHelper, so stepping one category
    /// never moves another category's position.
    /// </summary>
    private int leftArmAttackClipIndex;
    
    [SerializeField]
	private string[] rightArmAttackClips;
    private int rightArmAttackClipIndex;

    [SerializeField]
    private string[] leftArmReactionClips;
    private int leftArmReactionClipIndex;

    [SerializeField]
    private string[] rightArmReactionClips;
    private int rightArmReactionClipIndex;
    
    [SerializeField]
	private string[] deathAnimationClips;
    private int deathClipIndex;
    
    [SerializeField]
	private string[] tauntAnimationClips;
    private int tauntClipIndex;

    [SerializeField]
	private string[] idleHurtSadClips;
    private int idleHurtSadIndex;
    
    [SerializeField]
	private string[] idleAngryClips;
    private int idleAngryIndex;
    
    public override void Init(Animation anim)
    {
        base.Init(anim);

        // Runs after base.Init, which receives the Animation component.
        ChangeAnimationsSpeed(true);
    }

    public float PlayLeftAttack()
    {
        // Returns whatever PlayAnimationClipHelper returns for the chosen clip name.
        return PlayAnimationClipHelper(NextLeftArmAttackAnimClip());
    }
    
    public float PlayRightAttack()
    {
        return PlayAnimationClipHelper(NextRightArmAttackAnimClip());
    }
    
    public float PlayLeftReaction()
    {
        return PlayAnimationClipHelper(NextLeftReactionAnimClip());
    }
    
    public float PlayRightReaction()
    {
        return PlayAnimationClipHelper(NextRightReactionAnimClip());
    }
    
    public float PlayDeathAnimation()
    {
        return PlayAnimationClipHelper(NextDeathAnimClip());
    }
    
    public float PlayTauntAnim()
    {
        return PlayAnimationClipHelper(NextTauntAnimClip());
    }
    
    public float PlayAngryIdleAnim()
    {
        return PlayAnimationClipHelper(NextIdleAngryClip());
    }
    
    public float PlayIdleSadAnim()
    {
        return PlayAnimationClipHelper(NextIdleSadClip());
    }
    
    protected string NextLeftArmAttackAnimClip()
    {
        // Passing the field by ref lets the helper advance the stored index for the next call.
        return NextAnimClipHelper( ref leftArmAttackClipIndex, leftArmAttackClips);
    }
    
    protected string NextRightArmAttackAnimClip()
    {
       return NextAnimClipHelper( ref rightArmAttackClipIndex, rightArmAttackClips);
    }
    
    protected string NextLeftReactionAnimClip()
    {
       return NextAnimClipHelper( ref leftArmReactionClipIndex, leftArmReactionClips);
    }
    
    protected string NextRightReactionAnimClip()
    {
        return NextAnimClipHelper( ref rightArmReactionClipIndex, rightArmReactionClips);
    }
    
    protected string NextDeathAnimClip()
    {
        return NextAnimClipHelper( ref deathClipIndex, deathAnimationClips);
    }
    
    protected string NextTauntAnimClip()
    {
        return NextAnimClipHelper( ref tauntClipIndex, tauntAnimationClips);
    }
    
    protected string NextIdleAngryClip()
    {
        // The angry and sad idles draw from separate lists and indices, so alternating between
        // them keeps each one's own order.
        return NextAnimClipHelper( ref idleAngryIndex, idleAngryClips);
    }
    
    protected string NextIdleSadClip()
    {
        // The sad idle uses idleHurtSadIndex together with idleHurtSadClips.
        return NextAnimClipHelper( ref idleHurtSadIndex, idleHurtSadClips);
    }
}
