/// <summary>
/// The stats that the card information screen shows.
/// </summary>
public class StatsDisplayDefinition : EntityPluginDefinition< StatsDisplayDefinition >
{
	public CardStatDisplay StatsDisplay;
}
