/*
 * Keeps one achievement object for each loaded definition and pushes progress changes to a
 * platform-specific handler. LoadAchievementDefinitions builds the achievement list together with
 * a parallel cache of the progress last sent. Reset replaces the handler, which is chosen from
 * Application.platform. RequestUpdate marks a sync, and Update performs it once the handler
 * reports itself available. Only achievements whose progress differs from the cached value are
 * sent, so a repeated sync with unchanged progress makes no platform calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : Singleton<AchievementManager> 
{
    /// <summary>
    /// Index i here matches index i in _cachedAchievementProgress; both lists are cleared and
    /// filled together.
    /// </summary>
    private List<Achievement_Base> _achievementDefinitions = new List<Achievement_Base>();
    /// <summary>
    /// Last progress sent to the platform for each achievement; -1 marks one that has not been sent
    /// yet.
    /// </summary>
    private List<float>            _cachedAchievementProgress = new List<float>();
    private bool                   _requestUpdate;
    private AchievementPlatform_Base _platformHandler = null;

    public void RequestUpdate()
    {
        _requestUpdate = true;
    }

    public void Update()
    {
        if(_requestUpdate)
        {
            // Wait until the platform handler is available
            if(_platformHandler != null)
            {
                // While the handler reports unavailable, the flag stays set, so the sync is
                // retried on every Update.
                if(_platformHandler.IsAvailable == true)
                {
                    UpdatePlatformAchievements();
                    _requestUpdate = false;
                }
            }
            else
            {
                // With no handler the request is discarded rather than kept, so RequestUpdate must
                // be called again after a handler exists.
                _requestUpdate = false;
            }
        }
    }

    public void LoadAchievementDefinitions()
    {
        _achievementDefinitions.Clear();
        _cachedAchievementProgress.Clear();

        for (int i = 0; i < GameData<GameData_Achievements>.Instance.NumAchievementDefinitions; i++) 
        {
            AchievementDefinition definition = GameData<GameData_Achievements>.Instance.GetAchievementDefinition(i);
            Achievement_Base achievement = Achievement_Base.Create(definition);

            // Definitions for which Create returns null are skipped, so list indices need not
            // match definition indices.
            if(achievement != null)
            {
                _achievementDefinitions.Add(achievement);
                // Starting at -1 makes the first sync send this achievement unless its progress is
                // exactly -1.
                _cachedAchievementProgress.Add(-1f);
            }
        }
    }

    public void Reset()
    {
        // Shutdown nulls the handler, which lets LoadPlatformAchievements create a fresh one; its
        // null check would otherwise keep the old handler.
        ShutdownPlatformAchievements();
        LoadPlatformAchievements();
    }

    private void UpdatePlatformAchievements()
    {
        for (int i = 0; i < _achievementDefinitions.Count; i++)
        {
            float progress = _achievementDefinitions[i].Progress;
            // Exact float comparison: any change at all triggers a send, and the cache is then
            // updated to match.
            if(_cachedAchievementProgress[i] != progress)
            {
                _platformHandler.SetProgress(_achievementDefinitions[i].Definition, _achievementDefinitions[i].Progress);
                _cachedAchievementProgress[i] = progress;
            }
        }
    }

    private void LoadPlatformAchievements()
    {
        if (_platformHandler == null) 
        {
            // Windows and any platform not listed get the logging dummy handler.
            switch (Application.platform) 
            {
                case RuntimePlatform.PS4:           _platformHandler = new AchievementPlatform_PS4();       break;
                case RuntimePlatform.XboxOne:       _platformHandler = new AchievementPlatform_XBO();       break;

                case RuntimePlatform.Android:       _platformHandler = new AchievementPlatform_GooglePlay(); break;
                case RuntimePlatform.IPhonePlayer:  _platformHandler = new AchievementPlatform_iOS();       break;

                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer: _platformHandler = new AchievementPlatform_Dummy();     break;

                default:
                    _platformHandler = new AchievementPlatform_Dummy();
                    break;
            }
        }
    }

    private void ShutdownPlatformAchievements()
    {
        if (_platformHandler != null) 
        {
            _platformHandler.Shutdown();
            _platformHandler = null;
        }
    }
}
