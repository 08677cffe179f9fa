/*
 * Keeps one shared details panel for the most recently selected card. SelectCard rebuilds the stat
 * lists, then stores the GUICard wrapper and the level to display. Labels are computed on each
 * query from that stored card, describing the first spawned unit when the card deploys nothing
 * itself. The lists expose the wrapper itself, plus the unit and promote stats, as indexed UI
 * objects.
 */
using System.Collections.Generic;

public class GUICardInformation : UIMappings
{
    #region Members

    /// <summary>
    /// GUICard calls SelectCard through this without a null check. RegisterUIMappings assigns it,
    /// so it must run before card info or purchase functions.
    /// </summary>
    public static GUICardInformation Instance = null;

    public const string MappingCategory = "CardInformation";

    /// <summary>
    /// UIDs of localised strings for the target, armour and damage-type labels, fetched through
    /// GUIString.
    /// </summary>
    private static readonly int _sBuildingsId = StringUID.GenerateUID("TargetType_Buildings");
    private static readonly int _sAllId = StringUID.GenerateUID("TargetType_All");

    // Unit information
    private static readonly int _sArmouredYes = StringUID.GenerateUID("Armoured_True");
    private static readonly int _sArmouredNo = StringUID.GenerateUID("Armoured_False");
    private static readonly int _sArmourPierceYes = StringUID.GenerateUID("ArmourPierce_True");
    private static readonly int _sArmourPierceNo = StringUID.GenerateUID("ArmourPierce_False");
    private static readonly int _sDamageTypeMelee = StringUID.GenerateUID("DamageType_Melee");
    private static readonly int _sDamageTypeArea = StringUID.GenerateUID("DamageType_Area");
    private static readonly int _sDamageTypeDirect = StringUID.GenerateUID("DamageType_Direct");
    private static readonly int _sDamageTypeProjectile = StringUID.GenerateUID("DamageType_Projectile");
    private static readonly int _sDamageTypeSupport = StringUID.GenerateUID("DamageType_Support");
    private static readonly int _sDamageTypeNone = StringUID.GenerateUID("DamageType_None");

    private static readonly int _sRankFormat = StringUID.GenerateUID("RankFormat");
    private static readonly int _sCardDescriptionsTableId = StringUID.GenerateUID("CardDescriptions");

    /// <summary>
    /// _displayLevel can differ from the card's own level, as when base info is shown at level 1.
    /// </summary>
    private GUICard _selectedCard = null;
    private int _displayLevel = 0;

    /// <summary>
    /// _promoteStats holds a subset of the same GUICardStat objects as _cardStats, not copies.
    /// </summary>
    List<GUICardStat> _cardStats = new List<GUICardStat>();
	List<GUICardStat> _promoteStats = new List<GUICardStat>();

    #endregion

    #region Constructor and Registration

    public static void RegisterUIMappings()
    {
        GUICardInformation CardMappings = new GUICardInformation();
        CardMappings.RegisterMappings(MappingCategory);
        // Calling this again replaces the shared instance with a newly registered one.
        Instance = CardMappings;
    }

    public GUICardInformation()
    {
        AddLabels(typeof(Labels), GetLabel, null);
        AddValues(typeof(Lists), GetListCount, null);
        AddObjects(typeof(Lists), GetListEntry);
    }

    #endregion

    #region Selection Caching

    /// <summary>
    /// The stats are built from the passed card and level before the selection fields change, so
    /// the lists and labels describe the same card at the next query.
    /// </summary>
    public void SelectCard(GUICard card, int level)
    {
        BuildStatList(card, level);
        this._selectedCard = card;
        _displayLevel = level;
    }

    #endregion

    #region Value Cassing

    /// <summary>
    /// Each label stays empty until a wrapper with a non-null Card is selected.
    /// </summary>
    private string GetLabel(int label)
    {
        string result = string.Empty;

        switch ((Labels)label)
        {
            case Labels.Targets:
				// A card without a targeting definition counts as targeting all; a preferred
				// target other than All or Buildings leaves the label empty.
				if(this._selectedCard != null && this._selectedCard.Card != null) {
					TargetingDefinition targeting = this._selectedCard.Card.CardDefinition.TargetingDefinition;

					if(targeting != null) {
                        switch(targeting.PreferedTarget)
                        {
                            case TargetingDefinition.TargetType.All:
                                result = GUIString.GetString(_sAllId);
                                break;
                            case TargetingDefinition.TargetType.Buildings:
                                result = GUIString.GetString(_sBuildingsId);
                                break;
                        }
					}
					else
					{
						result = GUIString.GetString(_sAllId);
					}
				}
                break;

            case Labels.Armoured:
                if (this._selectedCard != null && this._selectedCard.Card != null)
                {
                    EntityDefinition entityDef = this._selectedCard.Card.CardDefinition;

                    // A card that deploys nothing directly but owns a spawner is described by its
                    // first spawned unit, so this reports that unit's armour. ArmourPierce and
                    // AttackType apply the same rule.
                    if ((this._selectedCard.Card.CardDefinition.DeployDefinition != null) &&
                        (this._selectedCard.Card.CardDefinition.DeployDefinition.DeployCount == 0) &&
                        (this._selectedCard.Card.CardDefinition.SpawnerDefinition != null))
                    {
                        entityDef = this._selectedCard.Card.CardDefinition.SpawnerDefinition.SpawnDefinitions[0];
                    }

                    if ((entityDef.ArmourDefinition != null) && (entityDef.ArmourDefinition.Armour > FixedFloat.Zero))
                    {
                        result = GUIString.GetString(_sArmouredYes);
                    }
                    else
                    {
                        result = GUIString.GetString(_sArmouredNo);
                    }
                }
                break;

            case Labels.ArmourPierce:
                if (this._selectedCard != null && this._selectedCard.Card != null)
                {
                    EntityDefinition entityDef = this._selectedCard.Card.CardDefinition;

                    if ((this._selectedCard.Card.CardDefinition.DeployDefinition != null) &&
                        (this._selectedCard.Card.CardDefinition.DeployDefinition.DeployCount == 0) &&
                        (this._selectedCard.Card.CardDefinition.SpawnerDefinition != null))
                    {
                        entityDef = this._selectedCard.Card.CardDefinition.SpawnerDefinition.SpawnDefinitions[0];
                    }

                    // Any ArmourPenatration above zero counts as piercing.
                    if ((entityDef.DamageDefinition != null) && (entityDef.DamageDefinition.ArmourPenatration > FixedFloat.Zero))
                    {
                        result = GUIString.GetString(_sArmourPierceYes);
                    }
                    else
                    {
                        result = GUIString.GetString(_sArmourPierceNo);
                    }
                }
                break;

            case Labels.Description:
                if (this._selectedCard != null && this._selectedCard.Card != null)
                {
                    EntityDefinition entityDef = this._selectedCard.Card.CardDefinition;

                    if (entityDef != null)
                    {
                        // Uses the definition's DescriptionId, whereas GUICard looks descriptions
                        // up by the UID of the card Id.
                        result = Singleton<LocalisationManager>.Instance.GetTable(_sCardDescriptionsTableId).GetString(entityDef.DescriptionId);
                    }
                }
                break;

            case Labels.DisplayLevel:
                if (this._selectedCard != null && this._selectedCard.Card != null)
                {
                    // Shows _displayLevel from the last SelectCard, not the card's current Level.
                    result = GUIString.FormatString(_sRankFormat, _displayLevel.ToString());
                }
                break;

            case Labels.AttackType:
                if (this._selectedCard != null && this._selectedCard.Card != null)
                {
                    EntityDefinition entityDef = this._selectedCard.Card.CardDefinition;

                    if ((this._selectedCard.Card.CardDefinition.DeployDefinition != null) &&
                        (this._selectedCard.Card.CardDefinition.DeployDefinition.DeployCount == 0) &&
                        (this._selectedCard.Card.CardDefinition.SpawnerDefinition != null))
                    {
                        entityDef = this._selectedCard.Card.CardDefinition.SpawnerDefinition.SpawnDefinitions[0];
                    }
                    
                    // The checks run in order. Sea support comes first. No damage output (a
                    // spawner, no shooter, no damage definition or zero damage) gives None.
                    // Projectile impact gives Projectile or Area by projectile type. Zero
                    // projectile speed gives Melee. Otherwise the result is Projectile or Direct
                    // by projectile type. For example, a shooter with damage, non-projectile
                    // impact and speed 0 reads Melee.
                    if (entityDef.CardType == CardType.SeaSupport)
                    {
                        result = GUIString.GetString(_sDamageTypeSupport);
                    }
                    else if (entityDef.SpawnerDefinition != null ||
                             entityDef.ShooterDefinition == null || 
                             entityDef.DamageDefinition == null || 
                             entityDef.DamageDefinition.Damage == FixedFloat.Zero)
                    {
                        result = GUIString.GetString(_sDamageTypeNone);
                    }
                    else if (entityDef.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Project)
                    {
                        ProjectileManager.ProjectileType projType = Singleton<ProjectileManager>.Instance.GetProjectileType(entityDef.ShooterDefinition.Projectile);

                        if (projType == ProjectileManager.ProjectileType.Direct)
                        {
                            result = GUIString.GetString(_sDamageTypeProjectile);
                        }
                        else
                        {
                            result = GUIString.GetString(_sDamageTypeArea);
                        }
                    }
                    else if (entityDef.ShooterDefinition.ProjectileSpeed == FixedFloat.Zero)
                    {
                        result = GUIString.GetString(_sDamageTypeMelee);
                    }
                    else
                    {
                        ProjectileManager.ProjectileType projType = Singleton<ProjectileManager>.Instance.GetProjectileType(entityDef.ShooterDefinition.Projectile);

                        if (projType == ProjectileManager.ProjectileType.Direct)
                        {
                            result = GUIString.GetString(_sDamageTypeProjectile);
                        }
                        else
                        {
                            result = GUIString.GetString(_sDamageTypeDirect);
                        }
                    }

                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Out-of-range indices return null. SelectedCard ignores the index and returns the stored
    /// wrapper, which is null before any selection.
    /// </summary>
    private UIObjectInterface GetListEntry(int list, int index)
    {
        UIObjectInterface result = null;

        switch ((Lists)list)
        {
            case Lists.SelectedCard:
                result = this._selectedCard;
                break;

            case Lists.UnitStat:
                if (index >= 0 && index < this._cardStats.Count)
                {
                    result = this._cardStats[index];
                }
                break;

            case Lists.PromoteStat:
                if (index >= 0 && index < this._promoteStats.Count)
                {
                    result = this._promoteStats[index];
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Counts are returned as floats through the value channel; SelectedCard reports 1 even before
    /// any selection.
    /// </summary>
    private float GetListCount(int list)
    {
        float result = 0.0f;

        switch ((Lists)list)
        {
            case Lists.SelectedCard:
                result = 1.0f;
                break;

            case Lists.UnitStat:
                result = this._cardStats.Count;
                break;

            case Lists.PromoteStat:
                result = this._promoteStats.Count;
                break;
        }

        return result;
    }

    #endregion

    #region Stat Creation

    private void BuildStatList(GUICard card, int level)
    {
        this._cardStats.Clear();
        this._promoteStats.Clear();

        // Both lists are cleared first, so a card without a stats display ends up with empty
        // lists.
        if (card.Card.CardDefinition.StatsDisplayDefinition != null)
        {
            CardStatDisplay statsDisplay = card.Card.CardDefinition.StatsDisplayDefinition.StatsDisplay;

            if (statsDisplay != null)
            {
                for (int i = 0; i < statsDisplay.DisplayedStats.Count; i++)
                {
                    // The flag passed with each stat is true only when the card can upgrade and
                    // its rank is not hidden, the same test GUICard uses for its CanUpgrade state.
                    this._cardStats.Add(new GUICardStat(statsDisplay.DisplayedStats[i], card.Card.CardDefinition, level, (card.Card.CanUpgrade == true && card.HideRankAndCount == false)));

                    // Index i is valid in _cardStats because exactly one stat is added per
                    // iteration just above. Stats whose type can increase are shared into
                    // _promoteStats.
                    if (CardStat.CanHaveStatIncrease(statsDisplay.DisplayedStats[i].Type) == true)
                    {
                        this._promoteStats.Add(this._cardStats[i]);
                    }
                }
            }
        }
    }

    #endregion

    #region Special UI States

    private enum Labels
    {
        Targets,
        AttackType,
        Armoured,
        ArmourPierce,
        Description,
        DisplayLevel
    }

    /// <summary>
    /// These ids serve both AddValues, for list counts, and AddObjects, for list entries.
    /// </summary>
    private enum Lists
    {
        SelectedCard,
        UnitStat,
        PromoteStat
    }

    #endregion
}
