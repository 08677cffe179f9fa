/// <summary>
/// The footprint of a building: Size is its full width and depth.
/// </summary>
public class BaseplateDefinition : EntityPluginDefinition< BaseplateDefinition >
{
	public FixedVector2 Size;
}
