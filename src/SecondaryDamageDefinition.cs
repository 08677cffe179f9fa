/// <summary>
/// What an impact of the secondary weapon does; the fields mean what they mean in
/// DamageDefinition.
/// </summary>
public class SecondaryDamageDefinition : EntityPluginDefinition< SecondaryDamageDefinition >
{
	public FixedFloat Damage;
	public DamageDefinition.DamageImpactType ImpactType;
	public FixedFloat ImpactScale;
	public FixedFloat ImpactScale2;
	public FixedFloat ImpactAngle;
	public Domain ImpactDomain;
	public int ImpactEffect;
	public SoundDefinition ImpactSound;
	public FixedFloat ArmourPenatration;
	public FixedFloat ImpactPushBackDuration;
	public FixedFloat ImpactStunDuration;
	public EntityDefinition ImpactPushBackDefinition;
}
