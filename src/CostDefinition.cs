/// <summary>
/// The command points that deploying the card costs.
/// </summary>
public class CostDefinition : EntityPluginDefinition< CostDefinition >
{
	public int Cost;
}
