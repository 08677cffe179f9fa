/*
 * Deployment settings filled by DeployDefinitionParser and DeathDamageDefinitionParser and read by
 * Deploy: count, time, per-unit offsets, snap, sounds and the domain after deployment.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public class DeployDefinition : EntityPluginDefinition< DeployDefinition >
{
    public int					DeployCount;
    public FixedFloat			DeployTime;
    public FixedVector2			DeploymentSnap;
    public FixedVector2[]       DeployOffsets;
    public bool                 DeployableAnywhere;
    public SoundDefinition      SelectSound;
    public SoundDefinition      DeploySound;
    public SoundDefinition      DeploySoundSFX;

    public Domain				DeployedDomain;
    public SoundDefinition      DeploymentFinishSound;
}
