/// <summary>
/// Deals the secondary weapon's damage where its shots land, by the rules of Damage.
/// </summary>
public class SecondaryDamage : EntityPlugin< SecondaryDamageDefinition >
{
	public TimedEventCallback ImpactCallback
	{
		get { return OnImpact; }
	}

	private void OnImpact( object target, object position, object side, object angle )
	{
		Damage.ApplyImpact( _entity, target as Entity, (FixedVector3)position, (int)side, (FixedFloat)angle, Definition.Damage, Definition.ImpactType,
			Definition.ImpactScale, Definition.ImpactScale2, Definition.ImpactAngle, Definition.ImpactDomain, Definition.ArmourPenatration,
			Definition.ImpactPushBackDefinition, Definition.ImpactPushBackDuration );
		if( Definition.ImpactSound != null )
		{
			Definition.ImpactSound.PlayFromBattle();
		}
	}
}
