/// <summary>
/// The entity gives its side Points command points every Interval seconds.
/// </summary>
public class CommandPointGeneratorDefinition : EntityPluginDefinition< CommandPointGeneratorDefinition >
{
	public int Points;
	public FixedFloat Interval;
}
