/*
 * Plays the mission-complete and level-up sequence. Each just-completed mission appears in a cell,
 * its stars pass to the progress display, and cash rewards count up before the next mission slides
 * in. TakeStars receives two callbacks that continue the chain: one for the mission-cell animation
 * and one for the level-up rewards and display swap. Cells and displays trade places by swapping
 * references, and the UI closes itself once no missions remain.
 */
using UnityEngine;
using System.Collections;

public class LevelUpUI : MonoBehaviour {
	[SerializeField]
	private MissionCell activeMissionCell;
	[SerializeField]
	private MissionCell otherMissionCell;
	[SerializeField]
	private PlayerProgressDisplay activeDisplay;
	[SerializeField]
	private PlayerProgressDisplay otherDisplay;
	[SerializeField]
	private GameObject closePanel;
	[SerializeField]
	private GetCashAnimator cashAnimator;
	
	private MissionController missionController;
	
	[SerializeField]
	private float animationDuration=0.5f;
	[SerializeField]
	private float waitBeforeClose=0.8f;
	[SerializeField]
	private float initialDelay=0.5f;
	
	/// <summary>
	/// Stars taken from the active cell, kept so they can be handed to the new display after a
	/// level-up.
	/// </summary>
	private GameObject[] stars;
	
	// Use this for initialization
	void Start () {
		closePanel.SetActiveRecursively(false);
		missionController=MissionController.Instance;
		StartCoroutine(StartMissionCompleteAnimation());
	}
	
	/// <summary>
	/// With no just-completed missions after the initial delay, the UI closes at once.
	/// </summary>
	private IEnumerator StartMissionCompleteAnimation(){
		yield return new WaitForSeconds(initialDelay);
		if(missionController.HasJustCompletedMissions){
			activeMissionCell.Mission=missionController.GetJustCompletedMission();
			AnimateStarsToDisplay();
		}else{
			Close();
		}
	}
	
	private void AnimateStarsToDisplay(){
		// Also re-entered by name when the incoming mission cell finishes sliding in.
		stars=activeMissionCell.GiveUpStars();
		activeDisplay.TakeStars(stars,
								new PlayerProgressDisplay.CallBack(AnimateMissionCells),
								new PlayerProgressDisplay.CallBack(StartLevelUp));
	}
	
	private void AnimateMissionCells(){	
		StartCoroutine(AnimateMissionCellsCoroutine());
	}

	private IEnumerator AnimateMissionCellsCoroutine(){
		activeMissionCell.AnimateCheckMark(animationDuration);
		yield return new WaitForSeconds(animationDuration);
		int cashAmount=activeMissionCell.Mission.PettyCash;
		cashAnimator.SetUp(cashAmount,"CALL BONUS",true);
		yield return StartCoroutine(cashAnimator.StartAnimating());
		SwapMissionCells();
	}
	
	private void SwapMissionCells(){
		if(missionController.HasJustCompletedMissions){
			// Both slots are read before the swap. The old active cell slides to the other cell's
			// position, and the new one starts at the mirrored negative of that position.
			Vector3 offscreen=otherMissionCell.transform.localPosition;
			Vector3 onScreen=activeMissionCell.transform.localPosition;
			
			MissionCell temp=otherMissionCell;
			otherMissionCell=activeMissionCell;
			activeMissionCell=temp;
			
			activeMissionCell.transform.localPosition=-offscreen;
			
			var tp=TweenPosition.Begin(activeMissionCell.gameObject,animationDuration,onScreen);
			tp.eventReceiver=gameObject;
			tp.callWhenFinished="AnimateStarsToDisplay";
			tp.method=UITweener.Method.EaseOut;
			tp.steeperCurves=true;
			
			// This tweener may be the one that called AnimateStarsToDisplay last round, so its
			// receiver and callback are cleared to stop a second start.
			tp=TweenPosition.Begin(otherMissionCell.gameObject,animationDuration,offscreen);
			tp.eventReceiver=null;
			tp.callWhenFinished=string.Empty;
			tp.method=UITweener.Method.EaseOut;
			tp.steeperCurves=true;
			// The next mission is assigned while the cell slides in; its stars move only when the
			// tween ends.
			activeMissionCell.Mission=missionController.GetJustCompletedMission();
		}else{
			StartCoroutine(CloseAfterWait());
		}
	}
	
	private IEnumerator CloseAfterWait(){
		yield return new WaitForSeconds(waitBeforeClose);
		Close();
	}
	
	private void StartLevelUp(){
		StartCoroutine(LevelUpCoroutine());
	}
	
	private IEnumerator LevelUpCoroutine(){
		// Pays the level's cash and then its bucks, waiting each time for the counter animation to
		// finish.
		int cashAmount=MissionController.Instance.LevelCash;
		cashAnimator.SetUp(cashAmount,"RANKING BONUS",true);
		yield return StartCoroutine(cashAnimator.StartAnimating());
		cashAmount=MissionController.Instance.LevelBucks;
		cashAnimator.SetUp(cashAmount,"RANKING BONUS",false);
		yield return StartCoroutine(cashAnimator.StartAnimating());
		NewLevelPanel();
	}
	
	private void NewLevelPanel(){
		StartCoroutine(NewLevelPanelCoroutine());
	}
	
	private IEnumerator NewLevelPanelCoroutine(){
		yield return new WaitForSeconds(0.3f);
		
		Vector3 offscreen=otherDisplay.transform.localPosition;
		Vector3 onScreen=activeDisplay.transform.localPosition;
		
		PlayerProgressDisplay temp=otherDisplay;
		otherDisplay=activeDisplay;
		activeDisplay=temp;
		
		activeDisplay.transform.localPosition=-offscreen;
			
		var tp=TweenPosition.Begin(activeDisplay.gameObject,animationDuration,onScreen);
		tp.eventReceiver=gameObject;
		tp.callWhenFinished="RestartCompleteAnimation";
		tp.method=UITweener.Method.EaseOut;
		tp.steeperCurves=true;
			
		tp=TweenPosition.Begin(otherDisplay.gameObject,animationDuration,offscreen);
		tp.eventReceiver=null;
		tp.callWhenFinished=string.Empty;
		tp.method=UITweener.Method.EaseOut;
		tp.steeperCurves=true;
		
		// Fills the incoming display at once, while it is still sliding in.
		activeDisplay.SetDisplay();
	}
	
	/// <summary>
	/// Runs when the new display arrives. Null entries are dropped, so [a, null, b] becomes [a, b],
	/// and the rest go to the new display with the same callbacks.
	/// </summary>
	private void RestartCompleteAnimation(){
		int count=0;
		for(int i=0;i<stars.Length;++i){
			if(stars[i]!=null){
				++count;
			}
		}
		int j=0;
		GameObject[] nonNulls=new GameObject[count];
		for(int i=0;i<stars.Length;++i){
			if(stars[i]!=null){
				nonNulls[j++]=stars[i];
			}
		}
		stars=nonNulls;
		activeDisplay.TakeStars(stars,
								new PlayerProgressDisplay.CallBack(AnimateMissionCells),
								new PlayerProgressDisplay.CallBack(StartLevelUp));
	}
	
	/// <summary>
	/// Sets up newly tracked missions and queues the disabled event, then Destroy removes this UI
	/// at the end of the frame.
	/// </summary>
	public void Close(){
		MissionController.Instance.SetupNewlyTrackedMissions();
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
		Destroy(gameObject);
	}

	
}
