/// <summary>
/// The rolling charge: it waits StartupDelay, then speeds up from MinSpeed to MaxSpeed and goes off when a target is inside TriggerRegion (half-extents).
/// </summary>
public class PanjandrumDefinition : EntityPluginDefinition< PanjandrumDefinition >
{
	public FixedFloat StartupDelay;
	public FixedFloat MinSpeed;
	public FixedFloat MaxSpeed;
	public FixedFloat Acceleration;
	public FixedVector2 TriggerRegion;
}
