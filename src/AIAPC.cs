/// <summary>
/// The controller of an armoured carrier; it has no behaviour beyond the base controller's.
/// </summary>
public class AIAPC : AIControllerBase
{
    public AIAPC( Entity entity ) : base( entity ) {}
}
