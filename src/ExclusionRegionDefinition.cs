/*
 * Settings for ExclusionRegion: half-extent Size, its larger component, push share, obstacle mode
 * and same-side filtering.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public class ExclusionRegionDefinition : EntityPluginDefinition< ExclusionRegionDefinition >
{
    public FixedVector2 Size;
    public FixedFloat   MaxDimension;
    public FixedFloat   PushScale;
    public bool         BaseplateObstacle = false;
    public bool         SameSideOnly;
}
