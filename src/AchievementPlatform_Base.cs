/*
 * Contract that every achievement platform handler implements: an availability check, a progress
 * push and a shutdown.
 */
using System;

[Serializable]
public abstract class AchievementPlatform_Base 
{
    public abstract bool IsAvailable { get; }

    public abstract void SetProgress(AchievementDefinition definition, float progress);
    public abstract void Shutdown();
}
