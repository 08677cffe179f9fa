/// <summary>
/// Health at level 1; each level above adds HealthPerLevel.
/// </summary>
public class HealthDefinition : EntityPluginDefinition< HealthDefinition >
{
	public FixedFloat Health;
	public FixedFloat HealthPerLevel;
	public SoundDefinition DeathSound;
	public DrHaptics.HapticDefinition DeathSuccessHaptic;
	public DrHaptics.HapticDefinition DeathFailureHaptic;
}
