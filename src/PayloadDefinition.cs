/// <summary>
/// Drops: PayloadTargets are the landing offsets from the deploy point, PayloadTriggers the offsets at which each one is let go. A wave is WaveSubdivisions impacts wide.
/// </summary>
public class PayloadDefinition : EntityPluginDefinition< PayloadDefinition >
{
	public FixedVector2[] PayloadTargets;
	public FixedVector2[] PayloadTriggers;
	public int WaveSubdivisions;
}
