/*
 * Entity plugin exposing a 3 by 3 square centred on the entity, rebuilt on each read, plus a
 * settable FortifyEntity reference.
 */
using UnityEngine;

public class Fortify : EntityPlugin< FortifyDefinition >
{
    public FixedRect FortifyRegion
    {
        get
        {
            FixedRect ret = new FixedRect();
            FixedVector2 spendRadius = new FixedVector2( FixedFloat.FromIntValue( 3 ), FixedFloat.FromIntValue( 3 ) );
            // Halving the 3-unit span gives ±1.5, so an entity at (10,10) spans (8.5,8.5) to
            // (11.5,11.5).
            ret.min = _entity.Position2d - spendRadius / FixedFloat.FromIntValue( 2 );
            ret.max = _entity.Position2d + spendRadius / FixedFloat.FromIntValue( 2 );
            return ret;
        }
    }

    public Entity FortifyEntity;
}
