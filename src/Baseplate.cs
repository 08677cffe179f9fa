/// <summary>
/// The footprint of a building, centred on it.
/// </summary>
public class Baseplate : EntityPlugin< BaseplateDefinition >
{
	public FixedRect Region
	{
		get
		{
			FixedRect region = new FixedRect();
			region.min = _entity.Position2d - Definition.Size * FixedFloat.Half;
			region.max = region.min + Definition.Size;
			return region;
		}
	}

	public FixedVector2 ClosestPoint( FixedVector2 position )
	{
		return Region.GetClosestPoint( position );
	}
}
