/*
 * Builds a SecondaryDamageDefinition from a game data record, or returns null when the record has
 * no SecondaryDamage value. All other keys are read only after that check. An optional pushback
 * entity definition is assembled only when a nonzero pushback duration is given.
 */
using System;


public static class SecondaryDamageDefinitionParser
{
	private const string Damage = "SecondaryDamage";
	private const string ImpactType = "SecondaryImpactType";
	private const string ImpactScale = "SecondaryImpactScale";
	private const string ImpactEffect = "SecondaryImpactEffect";
	private const string ArmourPen = "SecondaryArmourPen";
	private const string ImpactSound = "SecondaryImpactSound";
	private const string ImpactDomain = "SecondaryImpactDomain";
	
	private const string ImpactPushBackSize = "SecondaryImpactPushBackSize";
	private const string ImpactPushBackScale = "SecondaryImpactPushBackScale";
	private const string ImpactPushBackDuration = "SecondaryImpactPushBackDuration";
	private const string ImpactStunDuration = "SecondaryImpactStunDuration";
	
	public static SecondaryDamageDefinition Parse(GameDataLoader loader)
    {
		SecondaryDamageDefinition definition = null;
		
		if (loader.HasValue(Damage))
        {
			definition = new SecondaryDamageDefinition();
			
			definition.Damage = loader.GetFixedFloat(Damage);
			definition.ImpactType = loader.GetEnum<DamageDefinition.DamageImpactType>(ImpactType, DamageDefinition.DamageImpactType.Single);
			// The two parts of this vector mean different things: x is always the impact scale,
			// while y is a second scale or a cone angle, depending on the impact type.
			FixedVector2 impactScale = loader.GetFixedVector2(ImpactScale);
			definition.ImpactScale = impactScale.x;
			
			if( definition.ImpactType == DamageDefinition.DamageImpactType.Rectangle || definition.ImpactType == DamageDefinition.DamageImpactType.Wave)
			{
				definition.ImpactScale2 = impactScale.y;
			}
			else
			{
				// Any other impact type treats y as a full angle in degrees, halves it and
				// converts it to radians; for example, 90 becomes 45 degrees, about 0.785.
				definition.ImpactAngle = impactScale.y * FixedFloat.Half * FixedFloat.Deg2Rad;
			}
			
			definition.ImpactEffect = Singleton<EffectManager>.Instance.GetEffectHandle(loader.GetString(ImpactEffect));
			definition.ArmourPenatration = loader.GetFixedFloat(ArmourPen);
		
			definition.ImpactPushBackDuration = loader.GetFixedFloat(ImpactPushBackDuration);
			
			definition.ImpactStunDuration = loader.GetFixedFloat(ImpactStunDuration);
			
			string impactsfx = loader.GetString(ImpactSound);
			if(string.IsNullOrEmpty(impactsfx) == false)
			{
				definition.ImpactSound = GameData<GameData_SoundDefinitions>.Instance.GetDefinition(impactsfx);
			}
			
			// A zero duration leaves ImpactPushBackDefinition null, so there is no pushback.
			// Otherwise a small entity definition that carries an exclusion region is built, and
			// its Id is the record's Id with a prefix.
			if(definition.ImpactPushBackDuration != FixedFloat.Zero)
			{
				definition.ImpactPushBackDefinition = new EntityDefinition();
				definition.ImpactPushBackDefinition.Id = "SecondaryPushback_" + loader.GetString("Id");
				
				ExclusionRegionDefinition exclusionRegionDefinition = new ExclusionRegionDefinition();
				definition.ImpactPushBackDefinition.ExclusionRegionDefinition = exclusionRegionDefinition;
				
				//We have to add owner and levelplugin for the game to accept it. It doesn't do anything
				definition.ImpactPushBackDefinition.OwnerDefinition = new OwnerDefinition();
				definition.ImpactPushBackDefinition.LevelPluginDefinition = new LevelPluginDefinition();
				definition.ImpactPushBackDefinition.WorldPositionDefinition = new WorldPositionDefinition();
				
				exclusionRegionDefinition.Size = loader.GetFixedVector2(ImpactPushBackSize);
				// MaxDimension is the larger side; for example, a size of (3, 5) gives 5.
				exclusionRegionDefinition.MaxDimension = exclusionRegionDefinition.Size.x > exclusionRegionDefinition.Size.y ? exclusionRegionDefinition.Size.x : exclusionRegionDefinition.Size.y;
				// Push scale is one when the key is absent. The region pushes only same-side units
				// and is not a baseplate obstacle.
				exclusionRegionDefinition.PushScale = loader.GetFixedFloat(ImpactPushBackScale, FixedFloat.One);
				exclusionRegionDefinition.BaseplateObstacle = false;
				exclusionRegionDefinition.SameSideOnly = true;
			}
			
			// Domain falls back to Land when it is not given.
			definition.ImpactDomain = loader.GetEnum<Domain>(ImpactDomain, Domain.Land);
        }
		
		return definition;
    }
}
