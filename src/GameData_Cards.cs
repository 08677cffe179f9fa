/*
 * Builds the card catalogue: each LoadEntry call reads one entry's identity fields, derives a
 * description id from the card Id, attaches empty level-plugin and world-position definitions,
 * then passes itself to one parser per behaviour so each parser reads its own columns from the
 * same entry. The assembled definition is validated and fixed up, and is kept only if its
 * arena-unlock data is not marked development-only. Lookups by index or Id run over that kept
 * list, so indices never count development-only cards and shift if entries are added or removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData_Cards : GameData<GameData_Cards> {
	private List<EntityDefinition> _cards = new List<EntityDefinition>();

	public GameData_Cards() {

	}

	public override string TableId()
	{
		return "Cards";
	}

	public override void Clear() {
		_cards.Clear();
	}

	//Load and construct an entry into it's definition
	public override void LoadEntry()
	{
		EntityDefinition definition = new EntityDefinition();

		// Config
		definition.Id = GetString("Id");
		// A missing CardId falls back to 0, and a missing CardType falls back to CardType.Unknown.
		definition.AnalyticsId = GetInt("CardId", 0);
		definition.CardType = this.GetEnum<CardType>("CardType", CardType.Unknown);

		// Localised Text
		definition.DescriptionId = StringUID.GenerateUID(definition.Id);

		// Behaviours not actually present in the spreadsheet
		definition.LevelPluginDefinition = new LevelPluginDefinition();
		definition.WorldPositionDefinition = new WorldPositionDefinition();

		// Behaviours
		definition.AIAgentDefinition = AIAgentDefinitionParser.Parse(this);
		definition.ArenaUnlockDefinition = ArenaUnlockDefinitionParser.Parse(this);
		definition.ArmourDefinition = ArmourDefinitionParser.Parse(this);
		definition.BaseplateDefinition = BaseplateDefinitionParser.Parse(this);
		definition.BuffPluginDefinition = BuffPluginDefinitionParser.Parse(this);
		definition.CamoDefinition = CamoDefinitionParser.Parse(this);
		definition.CommandPointGeneratorDefinition = CommandPointGeneratorDefinitionParser.Parse(this);
		definition.CostDefinition = CostDefinitionParser.Parse(this);
		definition.DamageDefinition = DamageDefinitionParser.Parse(this);
		definition.DeathDamageDefinition = DeathDamageDefinitionParser.Parse(this);
		definition.DeployDefinition = DeployDefinitionParser.Parse(this);
		definition.ExclusionRegionDefinition = ExclusionRegionDefinitionParser.Parse(this);
		definition.FortifyDefinition = FortifyDefinitionParser.Parse(this);
		definition.GUIDisplayDefinition = GUIDisplayDefinitionParser.Parse(this);
		definition.HealthDefinition = HealthDefinitionParser.Parse(this);
		definition.ModelDefinition = ModelDefinitionParser.Parse(this);
		definition.MovementDefinition = MovementDefinitionParser.Parse(this);
		definition.OwnerDefinition = OwnerDefinitionParser.Parse(this);
		definition.PanjandrumDefinition = PanjandrumDefinitionParser.Parse(this);
		definition.PayloadDefinition = PayloadDefinitionParser.Parse(this);
		definition.RarityDefinition = RarityDefinitionParser.Parse(this);
		definition.ReleaseDateDefinition = ReleaseDateDefinitionParser.Parse(this);
		definition.RevealDefinition = RevealDefinitionParser.Parse(this);
		definition.SecondaryDamageDefinition = SecondaryDamageDefinitionParser.Parse(this);
		definition.SecondaryShooterDefinition = SecondaryShooterDefinitionParser.Parse(this);
		definition.SecondaryTargetingDefinition = SecondaryTargetingDefinitionParser.Parse(this);
		definition.ShooterDefinition = ShooterDefinitionParser.Parse(this);
		definition.SpawnerDefinition = SpawnerDefinitionParser.Parse(this);
		definition.StatsDisplayDefinition = StatsDisplayDefinitionParser.Parse(this);
		definition.TargetingDefinition = TargetingDefinitionParser.Parse(this);
		definition.UnitShieldDefinition = UnityShieldDefinitionParser.Parse(this);

		
		// Runs before the DevelopmentOnly check, so that check sees the definition after fixup.
		definition.ValidateAndFixup();

		if (definition.ArenaUnlockDefinition.DevelopmentOnly)
		{
			// We don't add development-only cards to the collection
		}
		else
		{
			_cards.Add(definition);
		}
	}

	public int NumCards
	{
		get { return _cards.Count; }
	}

	public EntityDefinition GetCard(int index)
	{
		// Index is a position in the kept list; values outside 0..NumCards-1 make the List indexer
		// throw ArgumentOutOfRangeException.
		return _cards[index];
	}

	public int GetCardIndex(string Id)
	{
		// Linear scan with exact, case-sensitive string comparison; if two cards share an Id the
		// first one wins, and -1 means not found.
		for (int r = 0; r < _cards.Count; r++)
		{
			if (_cards[r].Id == Id)
			{
				return r;
			}
		}
		return -1;
	}

	public EntityDefinition GetCard(string Id)
	{
		// Same scan as GetCardIndex but returns the definition, or null when no kept card matches,
		// including ids of development-only cards.
		for (int i=0; i<_cards.Count; i++)
		{
			if (_cards[i].Id == Id)
				return _cards[i];
		}

		return null;
	}
}
