/// <summary>
/// Builds a SecondaryTargetingDefinition only when SecondaryPreferedTarget is present, and
/// otherwise returns null. It passes Buildings as the enum default and reads the agro range and the
/// primary-link flag alongside.
/// </summary>
public static class SecondaryTargetingDefinitionParser
{
	private const string PreferedTarget = "SecondaryPreferedTarget";
	private const string AgroRange = "SecondaryAgroRange";
	private const string LinkedToPrimary = "SecondaryLinkedToPrimary";
	
	public static SecondaryTargetingDefinition Parse( GameDataLoader loader )
	{
		SecondaryTargetingDefinition definition = null;
		
		if ( loader.HasValue( PreferedTarget ) )
		{
			definition = new SecondaryTargetingDefinition();
			definition.PreferedTarget = loader.GetEnum<TargetingDefinition.TargetType>( PreferedTarget, TargetingDefinition.TargetType.Buildings );
			definition.AgroRange = loader.GetFixedFloat( AgroRange );
			
			definition.LinkedToPrimaryFire = loader.GetBool(LinkedToPrimary);
		}
		
		return definition;
	}
}
