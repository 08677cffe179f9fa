/*
 * Handler that always reports itself available but ignores progress updates and does nothing on
 * shutdown.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementPlatform_Steam : AchievementPlatform_Base
{
    public override bool IsAvailable   { get { return true; } }

    public override void SetProgress(AchievementDefinition definition, float progress)
    {
    }

    public override void Shutdown()
    {
    }
}
