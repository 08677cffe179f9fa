/// <summary>
/// Secondary targeting settings; LinkedToPrimaryFire lets the primary Shooter drive secondary
/// firing.
/// </summary>
public class SecondaryTargetingDefinition : EntityPluginDefinition<SecondaryTargetingDefinition>
{
	public bool LinkedToPrimaryFire;
	public TargetingDefinition.TargetType PreferedTarget;
	public FixedFloat AgroRange;
}
