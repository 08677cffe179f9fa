using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The towers that stand on each side of the arena: "CrownTower" and "Tower". A tower row has the
/// columns of a card.
/// </summary>
public class GameData_Towers : GameData<GameData_Towers>
{
	private List<EntityDefinition> _towers = new List<EntityDefinition>();

	public override string TableId()
	{
		return "Towers";
	}

	public override void Clear()
	{
		_towers.Clear();
	}

	public override void LoadEntry()
	{
		EntityDefinition definition = new EntityDefinition();
		definition.Id = GetString("Id");
		definition.CardType = CardType.Building;
		definition.TowerDefinition = new TowerDefinition();
		definition.LevelPluginDefinition = new LevelPluginDefinition();
		definition.WorldPositionDefinition = new WorldPositionDefinition();
		definition.OwnerDefinition = new OwnerDefinition();
		definition.AIAgentDefinition = AIAgentDefinitionParser.Parse(this);
		definition.BaseplateDefinition = BaseplateDefinitionParser.Parse(this);
		definition.DamageDefinition = DamageDefinitionParser.Parse(this);
		definition.ExclusionRegionDefinition = ExclusionRegionDefinitionParser.Parse(this);
		definition.HealthDefinition = HealthDefinitionParser.Parse(this);
		definition.ModelDefinition = ModelDefinitionParser.Parse(this);
		definition.ShooterDefinition = ShooterDefinitionParser.Parse(this);
		definition.StatsDisplayDefinition = StatsDisplayDefinitionParser.Parse(this);
		definition.TargetingDefinition = TargetingDefinitionParser.Parse(this);
		definition.ValidateAndFixup();
		_towers.Add(definition);
	}

	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public EntityDefinition GetTower(string id)
	{
		return _towers.Find(tower => tower.Id == id);
	}
}
