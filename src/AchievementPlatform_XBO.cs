/*
 * Handler that always reports itself unavailable, so AchievementManager never syncs through it;
 * its progress and shutdown methods do nothing.
 */
using System;

[Serializable]
public class AchievementPlatform_XBO : AchievementPlatform_Base
{
    public override bool IsAvailable        { get { return false; } }

    public override void SetProgress(AchievementDefinition definition, float progress)
    {
    }

    public override void Shutdown()
    {
    }
}
