/// <summary>
/// Speed in units a second and TurnSpeed in radians a second.
/// </summary>
public class MovementDefinition : EntityPluginDefinition< MovementDefinition >
{
	public FixedFloat Speed;
	public FixedFloat TurnSpeed;
}
