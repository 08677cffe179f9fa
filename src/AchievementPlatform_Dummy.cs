/*
 * Handler that always reports itself available and only logs each progress call with the
 * definition Id; its shutdown does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementPlatform_Dummy : AchievementPlatform_Base
{
    public override bool IsAvailable            { get { return true; } }

    public override void SetProgress(AchievementDefinition definition, float progress)
    {
        Debug.Log(string.Format("AchievementPlatform_Dummy Set Progress({0}, {1})", definition.Id, progress));
    }

    public override void Shutdown()
    {
    }
}
