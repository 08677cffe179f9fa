/// <summary>
/// Where the entity is and which way it faces; projectiles fly to it.
/// </summary>
public class WorldPosition : EntityPlugin< WorldPositionDefinition >
{
	public FixedVector3 Position;
	public FixedFloat Rotation;
}
