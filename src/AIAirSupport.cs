/// <summary>
/// The controller of an air support card; it has no behaviour beyond the base controller's.
/// </summary>
public class AIAirSupport : AIControllerBase
{
    public AIAirSupport( Entity entity ) : base( entity ) {}
}
