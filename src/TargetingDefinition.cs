/// <summary>
/// What the unit picks to attack: the nearest enemy of the preferred kind within AgroRange, else
/// the nearest enemy tower. An untargetable unit is never picked.
/// </summary>
public class TargetingDefinition : EntityPluginDefinition< TargetingDefinition >
{
	public enum TargetType
	{
		All,
		Buildings
	}

	public TargetType PreferedTarget;
	public FixedFloat AgroRange;
	public bool UntargetableUnit;
}
