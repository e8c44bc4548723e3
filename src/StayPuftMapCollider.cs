/*
 * Runs the map button for the StayPuft fight. The collider starts off, and MAP_IS_READY turns on
 * clicks and the position tween. It also shows the active or disabled sprite, depending on the
 * lock, and either the fight-now label or the timer. While the fight is unlocked, Update switches
 * between label and timer as CanFightStayPuft changes. A click either starts the battle or plays a
 * refusal sound and queues an event that says why.
 */
using UnityEngine;

public class StayPuftMapCollider : MonoBehaviour
{
    [SerializeField]
    private UISprite activeSprite,disabledSprite;
    
    [SerializeField]
    private UILabel fightNowLabel;
    
    [SerializeField]
    private GameObject timerLabelParent;
    
    [SerializeField]
    private Collider myCollider;
    
    [SerializeField]
    private TweenPosition tweenPosition;
    
	[SerializeField]
	private float tweenScaleDuration = .5f, scaleDownPercent = .8f, scaleDownDelay = .7f;
	
    private BattleResultData battleData;
    
    private bool isMarkersLoaded;
    
    private AudioManager audioManager;
    
    private void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag(
            GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
        
        battleData = GameObject.FindGameObjectWithTag(
			GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
        
        // With the collider off, NGUI sends no clicks before the map is ready.
        myCollider.enabled = false;
        
        BRATEVELEventManager.Instance.AddListener( MarkersLoaded,
            BRATEVELEventDefines.MAP_IS_READY);
    }
    
    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener( MarkersLoaded,
            BRATEVELEventDefines.MAP_IS_READY);
    }
    
    private void Update()
    {
        if( isMarkersLoaded)
        {
            // While StayPuft is locked, neither branch runs, so the labels stay as MarkersLoaded
            // set them.
            if( !GhostWaveManager.Instance.IsStayPuftLocked &&
                StayPuftStats.Instance.CanFightStayPuft)
            {
                EnableFightNow(true);
            }
            else if( !GhostWaveManager.Instance.IsStayPuftLocked)
            {
                EnableFightNow(false);
            }
        }
    }
	
	private void StartTweenScale()
	{
		// The tween pulses from a scale of one to scaleDownPercent times the current scale and
		// back, with a delay first. For example, 1 goes to .8 over .5 s after waiting .7 s.
		TweenScale tweenScale = TweenScale.Begin(gameObject, tweenScaleDuration,
			gameObject.transform.localScale*scaleDownPercent);
		
		tweenScale.from = Vector3.one;
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.style = UITweener.Style.PingPong;
		tweenScale.delay = scaleDownDelay;
	}
    
    private void EnableFightNow(bool isEnabled) 
    {
        // Acting only on a change keeps the pulse from restarting on every frame.
        if (fightNowLabel.enabled != isEnabled)
        {
            fightNowLabel.enabled = isEnabled;
            // The fight-now label and the timer are shown one at a time.
            timerLabelParent.SetActiveRecursively(!isEnabled);
			
			if(fightNowLabel.enabled)
			{
				StartTweenScale();
			}
        }
    }
    
    private void EnableFightButton(bool isEnabled)
    {
        activeSprite.enabled = isEnabled;
        disabledSprite.enabled = !isEnabled;
    }
    
    private void FightStayPuftNow()
    {
        // Resets the timer before the scene changes.
        StayPuftStats.Instance.ResetTimer();
		 
        audioManager.PlayAudio(AudioManager.FIGHT_NOW_STAYPUFT);
        
        // Keeps the result data object alive into the next scene.
        DontDestroyOnLoad(battleData.gameObject);
        
        DifficultyManager.Instance.GhostDifficulty = DifficultyManager.Instance.GenerateGhostDifficulty();
        
        // The ghost to create, the location category "None" and the location ID from player stats
        // are all set before the transition.
        GhostManager.Instance.GhostToGenerate = "StayPuft";
        battleData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION, "None");
        battleData.SetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION_ID, 
            PlayerStats.Instance.StayPuftLocationID);
        SceneManager.Instance.TransitionToPreBattle();
    }
    
    private void OnClick()
    {
        // EnableFightButton turns one sprite on and the other off, so these two branches exclude
        // each other.
        if( activeSprite.enabled)
        {
            if(StayPuftStats.Instance.CanFightStayPuft)
            {
                FightStayPuftNow();
            }
            else
            {
                audioManager.PlayAudio(AudioManager.NO_POWERUP);
                BRATEVELEventManager.Instance.QueueEvent(
                    BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_TIMER_RUNNING);
            }
        }
        else if( disabledSprite.enabled )
        {
            audioManager.PlayAudio(AudioManager.NO_POWERUP);
            
            BRATEVELEventManager.Instance.QueueEvent(
                BRATEVELEventDefines.STAY_PUFT_MAP_SELECTED_LOCKED);
        }
    }
    
    private bool MarkersLoaded(System.Object mapLoaded)
    {
        isMarkersLoaded = true;
        myCollider.enabled = true;
        tweenPosition.enabled = true;
        
        // A locked fight shows only the disabled sprite and neither the label nor the timer.
        if( GhostWaveManager.Instance.IsStayPuftLocked)
        {
            EnableFightButton(false);         
        }
        else
        {
            if( StayPuftStats.Instance.CanFightStayPuft)
            {
                fightNowLabel.enabled = true;
				StartTweenScale();
            }
            else
            {
                timerLabelParent.SetActiveRecursively(true);
            }
            EnableFightButton(true);
        }

        return false;
    }
    
    private void TweenPositionDone()
    {
        // Restarts the pulse only while the fight-now label is showing.
        if(fightNowLabel.enabled)
		{
			StartTweenScale();
		}
    }
}
