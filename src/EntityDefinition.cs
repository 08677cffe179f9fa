using UnityEngine;

/// <summary>
/// A card, tower or other entity: its id and type, and one definition for each plugin it has. A
/// plugin whose definition is null is left out of the entity.
/// </summary>
public class EntityDefinition
{
	public string Id;
	public int AnalyticsId;
	public int DescriptionId;
	public CardType CardType;

	public AIAgentDefinition AIAgentDefinition;
	public ArenaUnlockDefinition ArenaUnlockDefinition;
	public ArmourDefinition ArmourDefinition;
	public BaseplateDefinition BaseplateDefinition;
	public BuffPluginDefinition BuffPluginDefinition;
	public CamoDefinition CamoDefinition;
	public CommandPointGeneratorDefinition CommandPointGeneratorDefinition;
	public CostDefinition CostDefinition;
	public DamageDefinition DamageDefinition;
	public DeathDamageDefinition DeathDamageDefinition;
	public DeployDefinition DeployDefinition;
	public ExclusionRegionDefinition ExclusionRegionDefinition;
	public FortifyDefinition FortifyDefinition;
	public GUIDisplayDefinition GUIDisplayDefinition;
	public HealthDefinition HealthDefinition;
	public LevelPluginDefinition LevelPluginDefinition;
	public ModelDefinition ModelDefinition;
	public MovementDefinition MovementDefinition;
	public OwnerDefinition OwnerDefinition;
	public PanjandrumDefinition PanjandrumDefinition;
	public PayloadDefinition PayloadDefinition;
	public RarityDefinition RarityDefinition;
	public ReleaseDateDefinition ReleaseDateDefinition;
	public RevealDefinition RevealDefinition;
	public SecondaryDamageDefinition SecondaryDamageDefinition;
	public SecondaryShooterDefinition SecondaryShooterDefinition;
	public SecondaryTargetingDefinition SecondaryTargetingDefinition;
	public ShooterDefinition ShooterDefinition;
	public SpawnerDefinition SpawnerDefinition;
	public StatsDisplayDefinition StatsDisplayDefinition;
	public TargetingDefinition TargetingDefinition;
	public TowerDefinition TowerDefinition;
	public UnitShieldDefinition UnitShieldDefinition;
	public WorldPositionDefinition WorldPositionDefinition;

	/// <summary>
	/// Not released yet.
	/// </summary>
	public bool IsTimeLocked
	{
		get { return ReleaseDateDefinition != null && ReleaseDateDefinition.Countdown > 0; }
	}

	/// <summary>
	/// In the order that the entity makes its plugins: position and owner first, AI last.
	/// </summary>
	public EntityPluginDefinition[] PluginDefinitions
	{
		get
		{
			return new EntityPluginDefinition[]
			{
				WorldPositionDefinition, OwnerDefinition, LevelPluginDefinition, ArenaUnlockDefinition, CostDefinition,
				RarityDefinition, ReleaseDateDefinition, RevealDefinition, StatsDisplayDefinition, ModelDefinition,
				TowerDefinition, BaseplateDefinition, ExclusionRegionDefinition, FortifyDefinition, HealthDefinition,
				ArmourDefinition, CamoDefinition, MovementDefinition, DeployDefinition, TargetingDefinition,
				SecondaryTargetingDefinition, DamageDefinition, SecondaryDamageDefinition, DeathDamageDefinition,
				ShooterDefinition, SecondaryShooterDefinition, SpawnerDefinition, PayloadDefinition, PanjandrumDefinition,
				BuffPluginDefinition, CommandPointGeneratorDefinition, UnitShieldDefinition, GUIDisplayDefinition,
				AIAgentDefinition
			};
		}
	}

	/// <summary>
	/// A weapon needs the damage and targeting that it fires with, and a secondary weapon needs
	/// all three of its parts. An incomplete weapon is dropped with a warning.
	/// </summary>
	public void ValidateAndFixup()
	{
		if( ShooterDefinition != null && ( DamageDefinition == null || TargetingDefinition == null ) )
		{
			Debug.LogWarning( Id + " has a shooter without damage or targeting; the shooter is dropped" );
			ShooterDefinition = null;
		}

		if( ( SecondaryShooterDefinition != null || SecondaryTargetingDefinition != null ) &&
			( SecondaryShooterDefinition == null || SecondaryTargetingDefinition == null || SecondaryDamageDefinition == null ) )
		{
			Debug.LogWarning( Id + " has an incomplete secondary weapon; it is dropped" );
			SecondaryShooterDefinition = null;
			SecondaryTargetingDefinition = null;
		}
	}
}
