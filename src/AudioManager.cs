/*
 * Maps string keys to scene-configured audio sources so other components can play, stop, query and
 * chain sounds by key. Init must run first: it reads the player's music and SFX settings, builds
 * the key lookup from the serialized component array, mutes each source by its type, and
 * subscribes to the settings-changed events. After that, each play call looks up the key, starts
 * the source and returns the clip length in seconds, which the fallback and queued variants use to
 * decide what plays next. Settings events later re-mute every source of the matching type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioManager : BRATEVELBehaviour
{
    /// <summary>
    /// Each source is tagged with one of these two types, and only that type's setting (music or
    /// SFX) mutes or unmutes it.
    /// </summary>
    [Serializable]
    public enum AudioType
    {
        MUSIC,
        SFX,
    }
        
    /* Use these tokens to play audio */
    public static readonly string GHOST_LAUGH = "GHOST_LAUGH_";
    /// <summary>
    /// This token and the two around it end in an underscore, so as they stand they match only a
    /// component whose name is exactly that string.
    /// </summary>
    public static readonly string GHOST_SHRIEK = "GHOST_SHRIEK_";
    public static readonly string GHOST_DAMAGE = "GHOST_DAMAGE_";
    public static readonly string BEAM_SOUND_ACTIVE = "BEAM_SOUND_ACTIVE";
    public static readonly string BEAM_SOUND_ON = "BEAM_SOUND_ON";

    public static readonly string GHOST_TAUNT_1 = "GHOST_TAUNT_1";
    public static readonly string GHOST_TAUNT_2 = "GHOST_TAUNT_2";
    public static readonly string GHOST_LAUGH_1 = "GHOST_LAUGH_1";
    public static readonly string GHOST_LAUGH_2 = "GHOST_LAUGH_2";
    public static readonly string GHOST_LAUGH_3 = "GHOST_LAUGH_3";
    public static readonly string GHOST_LAUGH_4 = "GHOST_LAUGH_4";

    public static readonly string PRE_BATTLE_MUSIC_1 = "PRE_BATTLE_MUSIC_1";
    public static readonly string PRE_BATTLE_MUSIC_2 = "PRE_BATTLE_MUSIC_2";
    public static readonly string BATTLE_MUSIC = "BATTLE_MUSIC";
    public static readonly string TRAP_OPEN = "TRAP_OPEN";
    public static readonly string TRAP_LOOP = "TRAP_LOOP";
    public static readonly string TRAP_CLOSE = "TRAP_CLOSE";
    public static readonly string PROTON_PACK_OVERHEAT = "PROTON_PACK_OVERHEAT";
    public static readonly string STUN_BEAM = "STUN_BEAM";
    public static readonly string PROTON_BOMB = "PROTON_BOMB";
    public static readonly string SLIME_HIT = "SLIME_HIT";
    public static readonly string LOWER_GUN = "LOWER_GUN";
    public static readonly string NO_POWERUP = "NO_POWERUP";

    public static readonly string POST_BATTLE_LOSE = "POST_BATTLE_LOSE";
    public static readonly string POST_BATTLE_WIN = "POST_BATTLE_WIN";
    public static readonly string POST_BATTLE_MUSIC = "POST_BATTLE_MUSIC";

    public static readonly string DOOR_CLOSE = "DOOR_CLOSE";
    public static readonly string DOOR_OPEN = "DOOR_OPEN";

    public static readonly string FIREHOUSE_DOOR_OPEN = "FIREHOUSE_DOOR_OPEN";

    public static readonly string GB_MENU_SOUND = "GB_MENU_SOUND";
    /// <summary>
    /// Holds the same key string as NO_BACK, so both tokens look up the same component.
    /// </summary>
    public static readonly string GB_BACK_SOUND = "NO_BACK";

    public static readonly string ECTO_1_INTRO = "ECTO_1_INTRO";

    public static readonly string CASH_TRANSACTION = "CASH_TRANSACTION";
    public static readonly string LEVEL_UP = "LEVEL_UP";
    public static readonly string MAP_ZOOM = "MAP_ZOOM";
    public static readonly string NO_BACK = "NO_BACK";
    public static readonly string TELEPHONE = "TELEPHONE";
    public static readonly string UPGRADE_CUE = "UPGRADE_CUE";
    public static readonly string MARKER_SOUND = "MARKER_SOUND";
    public static readonly string INTRO_CINEMATIC = "INTRO_CINEMATIC";
    public static readonly string GB_UI_08 = "GB_UI_08";
    public static readonly string GENERAL_CLICK = "GENERAL_CLICK";
    public static readonly string CASTLE_DOOR = "CASTLE_DOOR";
    public static readonly string CINEMATIC_IMPACT_FAST = "CINEMATIC_IMPACT_FAST";
    public static readonly string CINEMATIC_IMPACT_SLOW = "CINEMATIC_IMPACT_SLOW";
    public static readonly string CANCEL_PURCHASE = "CANCEL_PURCHASE";
    public static readonly string MAKE_PURCHASE = "MAKE_PURCHASE";
    public static readonly string NOTIFICATION_PULLDOWN = "NOTIFICATION_PULLDOWN";
    public static readonly string NOTIFICATION_PUSHUP = "NOTIFICATION_PUSHUP";
    
    public static readonly string FIGHT_NOW_STAYPUFT = "FIGHT_NOW_STAYPUFT";
    public static readonly string LOCKED_CALL = "LOCKED_CALL";
    public static readonly string STAYPUFT_ATTACK = "STAYPUFT_ATTACK";
    public static readonly string STAYPUFT_DIES = "STAYPUFT_DIES";
    public static readonly string STAYPUFT_HIGH_HIT = "STAYPUFT_HIGH_HIT";
    public static readonly string STAYPUFT_LOW_HIT = "STAYPUFT_LOW_HIT";
    public static readonly string STAYPUFT_IDLE_1 = "STAYPUFT_IDLE_1";
    public static readonly string STAYPUFT_IDLE_2 = "STAYPUFT_IDLE_2";

    public static readonly string GHOST_LAUGH_1_SP = "GHOST_LAUGH_1_SP";
    public static readonly string PORTAL_OPEN = "PORTAL_OPEN";
    public static readonly string GHOST_DAMAGE_1_SP = "GHOST_DAMAGE_1_SP";
    
    /* For every Audio clip we need to attach it to this script */
    [Serializable]
    private class GBAudioComponent
    {
        /// <summary>
        /// The name is the lookup key used by every PlayAudio, StopAudio and IsPlaying call, and
        /// must be unique among components for the component to be reachable.
        /// </summary>
        [SerializeField]
        private string name;

        [SerializeField]
        private AudioSource audioSource;

        /// <summary>
        /// Components left unset in the inspector count as SFX and follow the SFX setting.
        /// </summary>
        [SerializeField]
        private AudioType audioType = AudioType.SFX;

        public string Name
        {
            get { return name; }
        }
        public AudioSource Source
        {
            get { return audioSource; }
        }

        public AudioType AudioType
        {
            get { return audioType; }
        }
    }
 
    /// <summary>
    /// Reference sample rate used to turn a delay in seconds into the sample count that
    /// AudioSource.Play(ulong) expects.
    /// </summary>
    private const int REF_OUTPUT_RATE = 44100;

    [SerializeField]
    private GBAudioComponent[] audioComponentArray;
    
    /// <summary>
    /// Filled only by Init; before Init every lookup misses and calls return 0 or false.
    /// </summary>
    private Dictionary<string, GBAudioComponent> audioDictionary = new Dictionary<string, GBAudioComponent>();
    /// <summary>
    /// Assigned in Init; isMusicOn and isSFXOn read through it, so they need Init to have run.
    /// </summary>
    private PlayerStats.PlayerGameSettings gameSettings;
    
    /// <summary>
    /// Reads both settings once before the loop so every component is muted from the same snapshot.
    /// </summary>
    public override void Init()
    {
        gameSettings = PlayerStats.Instance.GameSettings;
        bool isMusicEnabled = isMusicOn;
        bool isSFXEnabled = isSFXOn;

        for (int i = 0; i < audioComponentArray.Length; i++)
        {
            GBAudioComponent component = audioComponentArray[i];
            // When two components share a name, the first one in the array wins and later ones are
            // skipped, so they are never muted here and never played by key.
            if (audioDictionary.ContainsKey(component.Name) == false)
            {
                audioDictionary.Add(component.Name, component);
                // Both calls run for each component, but MuteSource only acts when the type
                // matches, so each source is set exactly once.
                MuteSource(isMusicEnabled, AudioType.MUSIC, component);
                MuteSource(isSFXEnabled, AudioType.SFX, component);
            }
        }

        // Detached again in OnDestroy so the event manager does not keep calling a destroyed
        // manager.
        BRATEVELEventManager.Instance.AddListener(MusicSettingsChanged, BRATEVELEventDefines.MUSIC_SETTINGS_CHANGED);
        BRATEVELEventManager.Instance.AddListener(SFXSettingsChanged, BRATEVELEventDefines.SFX_SETTINGS_CHANGED);
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(MusicSettingsChanged, BRATEVELEventDefines.MUSIC_SETTINGS_CHANGED);
        BRATEVELEventManager.Instance.DetachListener(SFXSettingsChanged, BRATEVELEventDefines.SFX_SETTINGS_CHANGED);
    }

    public float PlayAudio(string key, bool restart)
    {
        // With restart true it always plays, even over itself, and warns if the key is missing.
        // With restart false it plays only a known key whose source is idle; a missing key or a
        // busy source returns 0 with no warning.
        if ((audioDictionary.ContainsKey(key) && restart == false && !audioDictionary[key].Source.isPlaying) || (restart == true))
        {
            return PlayAudio(key);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the length of the clip
    /// </summary>
    public float PlayAudio(string key)
    {
        // Starts the source before checking its clip, so a source with no clip still has Play
        // called and the result is 0.
        if (audioDictionary.ContainsKey(key))
        {
            audioDictionary[key].Source.Play();
            float clipLenth;


            if (audioDictionary[key].Source.clip == null)
            {
                // Warns with the GameObject name; a 0 return here looks the same to callers as an
                // unknown key.
                Debug.LogWarning(name + " : Clip is not assigned to the soure for " + key);
                clipLenth = 0;
            }
            else
            { 
                clipLenth = audioDictionary[key].Source.clip.length;
            }
            return clipLenth;
        }
        else
        {
            // The unknown-key warning identifies the manager by its tag.
            Debug.LogWarning("Did not find sound: " + key + " in Audio Manager: " + tag);
            return 0;
        }
    }

    /// <summary>
    /// Unknown keys report false instead of throwing.
    /// </summary>
    public bool IsPlaying(string key)
    {
        if (audioDictionary.ContainsKey(key))
        {
            return audioDictionary[key].Source.isPlaying;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Plays the secondKey if the first Key clip is null (as in there is no clip and the length is 0)
    /// </summary>
    public float PlayAudio(string key, string secondKey)
    {
        // The first key has already been played by the time its length is checked. A fallback
        // happens on a 0 length, which covers an unknown key, a missing clip or a zero-length
        // clip.
        float clipLength = PlayAudio(key);
        if (clipLength == 0)
        {
            return PlayAudio(secondKey);
        }
        else
        {
            return clipLength;
        }
    }

    /// <summary>
    /// Delays playback by delay minus overlapDelay seconds, clamped at zero. For example, delay 2.5
    /// and overlap 0.5 give 2.0 × 44100 = 88200 samples; an overlap larger than the delay starts it
    /// at once.
    /// </summary>
    public void PlayAudioWithDelay(string key, float delay, float overlapDelay)
    {
        if (audioDictionary.ContainsKey(key))
        {
            audioDictionary[key].Source.Play((ulong)(Mathf.Max(0, delay - overlapDelay) * REF_OUTPUT_RATE));
        }
        else
        {
            Debug.LogWarning("Did not find sound: " + key + " in Audio Manager: " + tag);
        }
    }

    /// <summary>
    /// Plays the second key so that it begins overlapDelay seconds before the first clip ends. If
    /// the first key is unknown, its length is 0 and the second starts immediately.
    /// </summary>
    public void PlayAudioQueued(string firstKey, string secondKey, float overlapDelay = 0)
    {
        float length = PlayAudio(firstKey);
        PlayAudioWithDelay(secondKey, length, overlapDelay);
    }

    /// <summary>
    /// Unknown keys are ignored without a warning.
    /// </summary>
    public void StopAudio(string key)
    {
        if (audioDictionary.ContainsKey(key))
        {
            audioDictionary[key].Source.Stop();
        }
    }

    #region private methods

    private bool isMusicOn
    {
        get { return gameSettings.Get(PlayerStats.PlayerGameSettings.SettingsTypeEnum.MUSIC); }
    }

    private bool isSFXOn
    {
        get { return gameSettings.Get(PlayerStats.PlayerGameSettings.SettingsTypeEnum.SFX); }
    }

    /// <summary>
    /// A source is muted when its type's setting is off; a mismatched type leaves the source
    /// untouched.
    /// </summary>
    private void MuteSource(bool isOn, AudioType audioType, GBAudioComponent audioComponent)
    {
        if (audioType == audioComponent.AudioType)
        {
            audioComponent.Source.mute = (isOn == false);
        }
    }

    /// <summary>
    /// The payload must be a boxed bool, or the cast throws. This walks the serialized array rather
    /// than the dictionary, so duplicate-named components are muted too.
    /// </summary>
    private bool MusicSettingsChanged(object isMusicOnObj)
    {
        bool isMusicOn = (bool) isMusicOnObj;
        foreach (GBAudioComponent component in audioComponentArray)
        {
            MuteSource(isMusicOn, AudioType.MUSIC, component);
        }

        return false;
    }

    /// <summary>
    /// Same as MusicSettingsChanged but for SFX sources; the payload must also be a boxed bool.
    /// </summary>
    private bool SFXSettingsChanged(object isSFXOnObj)
    {
        bool isSFXOn = (bool) isSFXOnObj;
        foreach (GBAudioComponent component in audioComponentArray)
        {
            MuteSource(isSFXOn, AudioType.SFX, component);
        }
        return false;
    }    
    #endregion
}
