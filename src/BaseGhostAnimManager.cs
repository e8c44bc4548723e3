using UnityEngine;
using System;

/// <summary>
/// Plays a ghost's clips on its Animation: the idle loop, clips rotated from lists, and the slowed
/// speed used while the ghost is in stasis. Held as a serialized field of the ghost AI, not a
/// component.
/// </summary>
[Serializable]
public class BaseGhostAnimManager {
	
	//The looping idle clip the states fall back to
	[SerializeField]
	private string idleClip = "idle";
	
	//Speed of every clip while slowed, and otherwise
	[SerializeField]
	private float slowedAnimationSpeed = 0.25f;
	[SerializeField]
	private float normalAnimationSpeed = 1.0f;
	
	private Animation ghostAnim;
	
	private float currentSpeed = 1.0f;
	
	//The last clip started through PlayAnimationClipHelper; cleared when idle takes over
	private string currentClip;
	
	protected Animation GhostAnim {
		get { return ghostAnim; }
	}
	
	/// <summary>
	/// True while the last clip started through PlayAnimationClipHelper is still playing.
	/// </summary>
	public bool IsPlayingAnimation {
		get { return !string.IsNullOrEmpty(currentClip) && ghostAnim != null && ghostAnim.IsPlaying(currentClip); }
	}
	
	public virtual void Init(Animation anim) {
		ghostAnim = anim;
		currentClip = null;
		currentSpeed = normalAnimationSpeed;
		if (ghostAnim != null && !string.IsNullOrEmpty(idleClip)) {
			ghostAnim[idleClip].wrapMode = WrapMode.Loop;
		}
	}
	
	/// <summary>
	/// Sets the speed of every clip: slowed while the ghost is in stasis, normal otherwise. Clips
	/// started here later also get that speed.
	/// </summary>
	public void ChangeAnimationsSpeed(bool isSlowed) {
		currentSpeed = isSlowed ? slowedAnimationSpeed : normalAnimationSpeed;
		if (ghostAnim == null) {
			return;
		}
		foreach (AnimationState state in ghostAnim) {
			state.speed = currentSpeed;
		}
	}
	
	public void PlayIdle() {
		currentClip = null;
		if (ghostAnim != null && !string.IsNullOrEmpty(idleClip)) {
			ApplySpeed(idleClip);
			ghostAnim.CrossFade(idleClip);
		}
	}
	
	/// <summary>
	/// Idle follows once the clips playing now have ended.
	/// </summary>
	public void CrossFadeQueuedIdle() {
		if (ghostAnim != null && !string.IsNullOrEmpty(idleClip)) {
			ApplySpeed(idleClip);
			ghostAnim.CrossFadeQueued(idleClip);
		}
	}
	
	/// <summary>
	/// Cross-fades to the clip and returns its length in seconds, so callers can time the next
	/// step; an empty name plays nothing and returns 0.
	/// </summary>
	protected float PlayAnimationClipHelper(string clipName) {
		if (ghostAnim == null || string.IsNullOrEmpty(clipName)) {
			return 0.0f;
		}
		currentClip = clipName;
		ApplySpeed(clipName);
		ghostAnim.CrossFade(clipName);
		return ghostAnim[clipName].length;
	}
	
	/// <summary>
	/// Returns the clip at index and moves index to the next one, wrapping to the start; null when
	/// the list is empty.
	/// </summary>
	protected string NextAnimClipHelper(ref int index, string[] clips) {
		if (clips == null || clips.Length == 0) {
			return null;
		}
		if (index < 0 || index >= clips.Length) {
			index = 0;
		}
		string clip = clips[index];
		index = (index + 1) % clips.Length;
		return clip;
	}
	
	private void ApplySpeed(string clipName) {
		AnimationState state = ghostAnim[clipName];
		if (state.speed != currentSpeed) {
			state.speed = currentSpeed;
		}
	}
	
	protected bool IsClipPlaying(string[] clips) {
		if (ghostAnim == null || clips == null) {
			return false;
		}
		foreach (string clip in clips) {
			if (!string.IsNullOrEmpty(clip) && ghostAnim.IsPlaying(clip)) {
				return true;
			}
		}
		return false;
	}
}
