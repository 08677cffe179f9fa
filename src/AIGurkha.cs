/*
 * Runs the generic behaviour, then switches camouflage off once the entity has a target; this
 * controller never turns it back on.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIGurkha : AIGeneric
{
    public AIGurkha( Entity entity ) : base( entity ) {}

    public override void Update( FixedFloat elapsedTime )
    {
        base.Update( elapsedTime );

        if( _entity.Targeting.Target != null &&
            _entity.Camo.IsCamoEnabled)
        {
            _entity.Camo.IsCamoEnabled = false;
        }
    }
}
