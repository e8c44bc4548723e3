/*
 * Links local missions to platform achievements through GameCenterBinding. Awake publishes the
 * singleton, Start indexes the serialized missions by UID, subscribes to those not yet completed
 * and starts player authentication. When the server's achievement list arrives, AchievementsLoaded
 * caches it in gcDict and pushes any local progress the server lacks. After that, MissionUpdated
 * reports each progress change, using the cached server percentages so lower values are not sent.
 * ForceUpdateAchievements re-sends every completed mission on demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {

    /// <summary>
    /// Set only in Awake, so any read from another object's Awake may run before it is assigned.
    /// </summary>
    private static AchievementManager s_Instance;
    public static AchievementManager Instance {
        get {
            // Logs the misuse but still returns null, so callers must not rely on this getter to
            // guard them.
            if (s_Instance == null) {
                Debug.LogError("Trying to access the achievement manager before it is set up.");
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Lookup of the serialized achievements by UID, filled in Start.
    /// </summary>
    private Dictionary<string, Mission> achievementDict = new Dictionary<string, Mission>();
    [SerializeField]
    private Mission[] achievements;
    [SerializeField]
    private int gameCenterTimeOut = 3;

    //GameCenter Dictionary
    private Dictionary<string, GameCenterAchievement> gcDict = new Dictionary<string, GameCenterAchievement>();

    private int gameCenterTries;
    private bool isLoaded = false;

    void Awake() {
        s_Instance = this;
    }

    // Use this for initialization
    void Start() {
        foreach (Mission mission in achievements) {
            achievementDict[mission.UID] = mission;
            // Completed missions have nothing left to report, so they are never subscribed.
            if (!mission.IsCompleted) {
                mission.MissionUpdated += MissionUpdated;
            }
        }
        GameCenterBinding.authenticateLocalPlayer();
        isLoaded = true;
    }

    void OnDestroy() {
    }

    void OnApplicationPause(bool isPaused) {
        if (!isPaused && isLoaded) {
        }
    }

    public void ForceUpdateAchievements() {
        if (GameCenterBinding.isPlayerAuthenticated()) {
            Debug.LogWarning("Updating achievements!!!");
            // Reads from MissionController's list rather than the serialized achievements array,
            // so any completed mission there gets re-reported.
            Mission[] missions = MissionController.Instance.Missions;
            foreach (Mission mission in missions) {
                if (mission.IsCompleted) {
                    // Reuses the normal update path. Removing a handler that was never added is a
                    // no-op in C#, so the unsubscribe inside does no harm.
                    MissionUpdated(mission);
                }
            }
        }
    }

    private void PlayerFailedToAuthenticate(string obj) {
        Debug.LogError("Player failed to authenticate: " + obj);
        // With the default timeout of 3, a failing player gets at most three retries.
        // PlayerAuthenticated resets the counter.
        if (gameCenterTries < gameCenterTimeOut) {
            GameCenterBinding.authenticateLocalPlayer();
            gameCenterTries++;
        }
    }

    private void PlayerAuthenticated() {
        Debug.Log("Player authenticated.");
        gameCenterTries = 0;
    }

    private void AchievementFailed(string obj) {
        Debug.LogError("Reporting achievement progress failed: " + obj);
    }

    private void AchievementFinished(string obj) {
        Debug.Log("Reporting achievement progress succeeded: " + obj);
    }

    private void LoadAchievementsFailed( string obj )
    {
        Debug.LogError("Loading achievements failed: " + obj);
    }
	
    void AchievementsLoaded(List<GameCenterAchievement> obj)
    {
        // Rebuilt from scratch so achievements no longer returned by the server drop out of the
        // cache.
        gcDict = new Dictionary<string, GameCenterAchievement>();
        foreach (GameCenterAchievement ach in obj)
        {
            gcDict[ach.identifier] = ach;
        }

        foreach (Mission mission in achievementDict.Values) {
            float percentComplete = mission.PercentComplete;
            if (gcDict.ContainsKey(mission.UID)) {
                GameCenterAchievement gcAchievement = gcDict[mission.UID];
                if (!gcAchievement.completed) {
                    // Pushes local progress only when the server is not already ahead. For
                    // example, server 40 and local 60 reports 60, while server 80 and local 60
                    // sends nothing.
                    if (gcAchievement.percentComplete <= percentComplete) {
                        GameCenterBinding.reportAchievement(mission.UID, percentComplete);
                    }
                }
            } else if (percentComplete > 0) {
                GameCenterBinding.reportAchievement(mission.UID, percentComplete);
            }
        }
    }

    private void MissionUpdated(Mission updatedMission) {
        if (GameCenterBinding.isPlayerAuthenticated()) {
            if (gcDict.ContainsKey(updatedMission.UID)) {
                GameCenterAchievement gcAchievement = gcDict[updatedMission.UID];
                // Uses the cached server value, which is not updated after reporting, so later
                // changes are compared against the value from the last load.
                if (updatedMission.PercentComplete >= gcAchievement.percentComplete) {
                    GameCenterBinding.reportAchievement(updatedMission.UID, updatedMission.PercentComplete);
                }
            }else{
                GameCenterBinding.reportAchievement(updatedMission.UID, updatedMission.PercentComplete);
            }
        }
        if (updatedMission.IsCompleted) {
            // Stops listening once complete, so a finished mission reports its final state exactly
            // once through this path.
            updatedMission.MissionUpdated -= MissionUpdated;
        }
    }
}
