/*
 * Pushes achievement progress to Google Play Games through the Prime31 plugin. The constructor
 * subscribes logging handlers to GPGManager's unlock and increment result events, and Shutdown
 * removes them, so each instance needs a Shutdown to stop receiving those events. IsAvailable
 * follows the sign-in state: on a change to signed-in it fetches all achievement metadata, and on
 * sign-out it clears that metadata. SetProgress looks up the metadata by the definition's Google
 * Play id. It then either increments a stepped achievement or unlocks a single-step one, and
 * updates the cached metadata so the same progress is not sent twice.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Prime31;

[Serializable]
public class AchievementPlatform_GooglePlay : AchievementPlatform_Base
{
    /// <summary>
    /// Sign-in state seen at the last IsAvailable check; a change in that state triggers a metadata
    /// reload or a clear.
    /// </summary>
    private bool    _achievementsAvailable  = false;
    private List<GPGAchievementMetadata> _achievements = new List<GPGAchievementMetadata>();

    public AchievementPlatform_GooglePlay()
    {
        GPGManager.unlockAchievementSucceededEvent      += OnUnlockAchievementSucceededEvent;
        GPGManager.unlockAchievementFailedEvent         += OnUnlockAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent   += OnIncrementAchievemenSucceededEvent;
        GPGManager.incrementAchievementFailedEvent      += OnIncrementAchievementFailedEvent;
    }

    public override bool IsAvailable 
    {
        get
        {
            bool isSignedIn = PlayGameServices.isSignedIn();

            // Reading IsAvailable is what refreshes _achievements, which is why SetProgress checks
            // it before every lookup.
            if(isSignedIn != _achievementsAvailable)
            {
                if (isSignedIn)
                {
                    GetAllAchievementMetaData();
                    _achievementsAvailable = true;
                }
                else
                {
                    _achievements.Clear();
                    _achievementsAvailable = false;
                }
            }

            return _achievementsAvailable;
        }
    }

    public override void Shutdown()
    {
        GPGManager.unlockAchievementSucceededEvent      -= OnUnlockAchievementSucceededEvent;
        GPGManager.unlockAchievementFailedEvent         -= OnUnlockAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent   -= OnIncrementAchievemenSucceededEvent;
        GPGManager.incrementAchievementFailedEvent      -= OnIncrementAchievementFailedEvent;
    }

    public override void SetProgress(AchievementDefinition definition, float progress)
    {
        Debug.Log(string.Format("AchievementPlatform_GooglePlay Set Progress({0}, {1})", definition.Id, progress));

        if (IsAvailable == true && definition != null)
        {
            // Returns null when the metadata is not loaded or does not list this id; that case is
            // only logged.
            GPGAchievementMetadata achievement = GetAchievementByID(definition.GooglePlayId);

            if (achievement != null)
            {
                if(achievement.numberOfSteps > 1)
                {
                    // Progress is scaled to steps, rounded to the nearest step and clamped; for
                    // example, progress 0.46 with 10 steps gives (int)(4.6 + 0.5) = 5.
                    int steps = Mathf.Clamp((int)(progress * achievement.numberOfSteps + 0.5f), 0, achievement.numberOfSteps);
                    // Only the difference from completedSteps is sent, since incrementAchievement
                    // adds steps; progress that has gone down sends nothing.
                    if(steps > achievement.completedSteps)
                    {
                        PlayGameServices.incrementAchievement(definition.GooglePlayId, steps - achievement.completedSteps);
                        // Updating the cached metadata stops the next call from sending the same
                        // steps again.
                        achievement.completedSteps = steps;

                        if(steps >= achievement.numberOfSteps)
                        {
                            achievement.state = eGPGAchievementState.Unlocked;
                        }
                    }
                }
                else
                {
                    // Achievements with one step or fewer are unlocked only at full progress, and
                    // only once.
                    if(progress >= 1f && achievement.state != eGPGAchievementState.Unlocked)
                    {
                        PlayGameServices.unlockAchievement(definition.GooglePlayId, true);
                        achievement.state = eGPGAchievementState.Unlocked;
                    }
                }
            }
            else
            {
                Debug.Log("Invalid achievement id: " + definition.Id + "; google id: " + definition.GooglePlayId);
            }
        }
    }

    /// <summary>
    /// The result callbacks only log; they do not change the cached metadata.
    /// </summary>
    void OnUnlockAchievementSucceededEvent(string id, bool newlyUnlocked)
    {
        Debug.Log("GooglePlayServicesAchievementPlugin.OnUnlockAchievementSucceededEvent(" + id + "," + newlyUnlocked + ")");
    }

    void OnUnlockAchievementFailedEvent(string id, string error)
    {
        Debug.Log("GooglePlayServicesAchievementPlugin.OnUnlockAchievementFailedEvent(" + id + "," + error + ")" );
    }

    void OnIncrementAchievemenSucceededEvent(string id, bool newlyUnlocked)
    {
        Debug.Log("GooglePlayServicesAchievementPlugin.OnIncrementAchievemenSucceededEvent(" + id + "," + newlyUnlocked + ")");
    }

    void OnIncrementAchievementFailedEvent(string id, string error)
    {
        Debug.Log("GooglePlayServicesAchievementPlugin.OnIncrementAchievementFailedEvent(" + id + "," + error + ")" );
    }

    private void GetAllAchievementMetaData()
    {
        _achievements = PlayGameServices.getAllAchievementMetadata();
    }

    /// <summary>
    /// Linear search by achievement id; the first match wins, and null is returned if there is
    /// none.
    /// </summary>
    private GPGAchievementMetadata GetAchievementByID(string id)
    {
        GPGAchievementMetadata metaData = null;

        for(int i = 0; i < _achievements.Count; i++)
        {
            if (_achievements[i].achievementId == id)
            {
                metaData = _achievements[i];
                break;
            }
        }

        return metaData;
    }
}
