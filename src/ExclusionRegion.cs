/*
 * Entity plugin for a rectangular area around an entity that keeps other regions out.
 * Definition.BaseplateObstacle picks one of two modes. Obstacles use an axis-aligned rectangle
 * built by UpdateRegion and join the manager's fixed obstacle list. Other regions are boxes
 * rotated with the entity; they join the active list and get pushed apart through ResolvedForces
 * on every post-update. EnableRegion registers and unregisters the region, and the queries
 * ClosestPoint, IsInside and GetCollisionDistance branch on the same mode.
 */
using UnityEngine;
using System;

public class ExclusionRegion : EntityPlugin< ExclusionRegionDefinition >
{    
    /// <summary>
    /// Only UpdateRegion sets this, so obstacle queries depend on it having run after the entity
    /// was placed.
    /// </summary>
    public FixedRect        ObstacleRegion;
    public int              ObstacleReductionTime;
    /// <summary>
    /// When non-null, the manager resolves this region only against these regions and skips its
    /// obstacle and general pair checks.
    /// </summary>
    public ExclusionRegion[] LockedRegions;

    /// <summary>
    /// The manager zeroes and refills this on each resolve pass, then moves the entity by it scaled
    /// by elapsed time.
    /// </summary>
    public FixedVector2 	ResolvedForces	= FixedVector2.Zero;

    public ExclusionRegion()
    {
    }

    public override void OnInit()
    {
        base.OnInit();

        ExclusionRegionGizmo gizmo = entity.GameObject.AddComponent< ExclusionRegionGizmo >();
        gizmo.Region = this;
    }

    public void 	UpdateRegion()
    {
        ObstacleRegion = new FixedRect();
        // Size is a half-extent: Size (2,1) at (10,5) gives min (8,4) and max (12,6).
        ObstacleRegion.min	= _entity.Position2d - Definition.Size;
        ObstacleRegion.max	= _entity.Position2d + Definition.Size;
    }

    public override void OnShutdown()
    {
        // Disabling first takes the region out of the manager's lists before the plugin shuts
        // down.
        EnableRegion( false );
        base.OnShutdown();
    }

    public void EnableRegion( bool enable )
    {
        // Repeated calls with the same value do nothing, so the manager lists never get the same
        // region twice from here.
        if( enable != _enabled )
        {
            _enabled = enable;

            if( _enabled == true )
            {
                if( Definition.BaseplateObstacle == true )
                {
                    ExclusionRegionManager.AddObstacle( this );
                }
                else
                {
                    ExclusionRegionManager.AddActiveRegion( this );
                }
            }
            else
            {
                if( Definition.BaseplateObstacle == true )
                {
                    ExclusionRegionManager.RemoveObstacle( this );
                }
                else
                {
                    ExclusionRegionManager.RemoveActiveRegion( this );
                }
            }
        }
    }

    public bool Enabled
    {
        get { return _enabled; }
    }

    private bool _moving;
    private bool _enabled;

    public bool IsInside( FixedVector2 position )
    {
        // A point counts as inside exactly when ClosestPoint leaves it unchanged.
        return ClosestPoint( position ) == position;
    }

    public FixedVector2 ClosestPoint( FixedVector2 position )
    {
        FixedVector2 ret;

        if( Definition.BaseplateObstacle == true )
        {
            ret = ObstacleRegion.GetClosestPoint( position );
        }
        else
        {
            FixedVector2 centerPosition			    = entity.Position2d;
            FixedVector2 heading				    = position - centerPosition;
            // Normalize turns heading into a unit direction and returns its former length, the
            // distance from the centre.
            FixedFloat rangeToCenter 			    = heading.Normalize();
            FixedFloat angle					    = FixedVector2.AngleFromDirection( heading );
            FixedFloat relativeAngle			    = angle - entity.Rotation;
            FixedVector2 relativeVector			    = FixedVector2.RotationVector( relativeAngle );

            // This is the rotated box's reach along the direction, |x·cos| + |y·sin| in the
            // entity's frame. Size (2,1) reaches 2 along its local x, and about (2+1)·0.707 ≈ 2.12
            // at 45 degrees.
            FixedFloat maxRange					    = FixedFloat.Abs( Definition.Size.y * relativeVector.y ) + FixedFloat.Abs( Definition.Size.x * relativeVector.x );

            if( maxRange >= rangeToCenter )
            {
                ret = position;
            }
            else
            {
                // Points beyond the reach are pulled back along the same direction onto the
                // boundary.
                ret = centerPosition + heading * maxRange;
            }
        }

        return ret;
    }

    public bool Moving
    {
        get { return _moving; }
        set{ _moving = value; }
    }
    
    public FixedRect GetBaseplateRegion()
    {
        return ObstacleRegion;
    }

    /// <summary>
    /// Tests a swept path of half-width width, running from position along heading for up to
    /// maxDistance. It reports whether the path hits the region and how far along the hit is;
    /// collisionDistance stays zero on a miss.
    /// </summary>
    public bool GetCollisionDistance( FixedVector2 position, FixedVector2 heading, FixedFloat maxDistance, FixedFloat width, out FixedFloat collisionDistance )
    {
        collisionDistance = FixedFloat.Zero;

        if( Definition.BaseplateObstacle == true )
        {
            FixedVector2 widthVector = new FixedVector2( width, width );
            // The obstacle box is grown by width on each side and built from Definition.Size
            // around the entity position, not from ObstacleRegion. The first entry of the shared
            // result buffer gives the distance.
            int numResults = FixedRectIntersection.GetLineIntersections( entity.Position2d - Definition.Size - widthVector, entity.Position2d + Definition.Size + widthVector, position, position + heading * maxDistance, intersectionResults );
            if( numResults != 0 )
            {
                collisionDistance = ( intersectionResults[ 0 ] - position ).magnitude;
            }

            return numResults != 0;
        }
        else
        {
            FixedVector2 centerPosition			= entity.Position2d;

            FixedVector2 relativeStart		    = position - centerPosition;
            FixedFloat a					    = FixedVector2.Dot( heading, heading );
            FixedFloat b					    = FixedVector2.Dot( relativeStart, heading );
            // The other mode treats the region as a circle of radius MaxDimension + width and
            // solves a·t² + 2b·t + c = 0 for t along heading.
            FixedFloat c					    = FixedVector2.Dot( relativeStart, relativeStart ) - ( Definition.MaxDimension + width ) * ( Definition.MaxDimension + width ); 

            // For example, a start 5 units from the centre with a unit heading toward it and a
            // radius of 2 gives a=1, b=-5, c=21. Then det is 4, and the roots are 3 and 7.
            FixedFloat det					    = ( b * b - a * c );

            if( det < FixedFloat.Zero )
            {
                return false;
            }

            FixedFloat detSqrt					= FixedFloat.Sqrt( det );

            FixedFloat divisor					= FixedFloat.One / a;
            FixedFloat d1					    = ( -b - detSqrt ) * divisor;
            FixedFloat d2					    = ( -b + detSqrt ) * divisor;

            // The nearest non-negative root is chosen. If the start is already inside the circle,
            // d1 is negative and the exit distance d2 is used; if both roots are behind, there is
            // no hit.
            if( d1 >= FixedFloat.Zero )
            {
                if( d1 < d2 )
                {
                    collisionDistance = d1;
                    return collisionDistance <= maxDistance;
                }
                else
                {
                    collisionDistance = d2;
                    return collisionDistance <= maxDistance;
                }
            }
            else if( d2 >= FixedFloat.Zero )
            {
                collisionDistance = d2;
                return collisionDistance <= maxDistance;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One buffer is shared by every instance, so its contents are valid only until the next
    /// obstacle collision query.
    /// </summary>
    static FixedVector2[]	intersectionResults = new FixedVector2[ 2 ];
}
