/// <summary>
/// What an impact does. ImpactScale is a radius (Radius, Cone), a half-size (Square) or a
/// half-width (Rectangle, Wave, with ImpactScale2 the half-depth); ImpactAngle is the half-angle
/// of a cone, in radians. A Project impact, like a Single one, hits only its target.
/// </summary>
public class DamageDefinition : EntityPluginDefinition< DamageDefinition >
{
	public enum DamageImpactType
	{
		Single,
		Radius,
		Square,
		Rectangle,
		Wave,
		Cone,
		Project
	}

	public FixedFloat Damage;
	public DamageImpactType ImpactType;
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
