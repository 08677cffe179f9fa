/*
 * Static registry that pushes overlapping exclusion regions apart each simulation step. The first
 * active region added subscribes ResolveIntersections to PostUpdateSimulation, and removing the
 * last one unsubscribes it. Each pass zeroes every active region's ResolvedForces and adds pair
 * and obstacle pushes. It then moves the entities, so every push is computed from positions taken
 * before any movement. Obstacles never move; they only push active regions and can be found
 * through GetObstacles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ExclusionRegionManager
{
    /// <summary>
    /// Threshold on the dot product between a region's facing and the direction away from its
    /// partner. A value below it adds a sideways slide; the raw fixed value is used as stored.
    /// </summary>
    private static FixedFloat MinAngleInAlignment = FixedFloat.FromFixedValue( -7000 );

    /// <summary>
    /// Reused by GetObstacles, so each call replaces what an earlier caller received.
    /// </summary>
    static List< ExclusionRegion > 	_searchResults = new List< ExclusionRegion >();
    static List< ExclusionRegion > 	_activeExclusionRegions = new List< ExclusionRegion >();
    static List< ExclusionRegion > 	_obstacleExclusionRegions = new List< ExclusionRegion >();

    public static void AddActiveRegion( ExclusionRegion region )
    {
        // The event is hooked only on the transition from empty, so it is subscribed once however
        // many regions join.
        if( _activeExclusionRegions.Count == 0 )
        {
            GameSimulation.Instance.PostUpdateSimulation += ResolveIntersections;
        }

        _activeExclusionRegions.Add( region );
    }

    public static void RemoveActiveRegion( ExclusionRegion region )
    {
        _activeExclusionRegions.Remove( region );
        // Unhooking on the transition back to empty stops the per-step work when no active regions
        // remain.
        if( _activeExclusionRegions.Count == 0 )
        {
            GameSimulation.Instance.PostUpdateSimulation -= ResolveIntersections;
        }
    }

    public static void AddObstacle( ExclusionRegion region )
    {
        _obstacleExclusionRegions.Add( region );
    }

    public static  void RemoveObstacle( ExclusionRegion region )
    {
        _obstacleExclusionRegions.Remove( region );
    }

    private static void ApplyResolvedForces( FixedFloat elapsedTime )
    {
        for( int i = 0; i < _activeExclusionRegions.Count; i++ )
        {
            ExclusionRegion exclusion = _activeExclusionRegions[ i ];
            if( exclusion.ResolvedForces != FixedVector2.Zero )
            {
                // Only entities with a Movement plugin that is not jumping, and with no Panjandrum
                // or Baseplate, are moved. For example, a force of (2,0) over an elapsed time of
                // 0.5 moves the entity by (1,0).
                if( exclusion.entity.Panjandrum == null && exclusion.entity.Movement != null && exclusion.entity.Movement.Jumping == false && exclusion.entity.Baseplate == null )
                {
                    exclusion.entity.Position2d += exclusion.ResolvedForces * elapsedTime;
                }
            }
        }
    }

    /// <summary>
    /// Returns every other active region that overlaps region1, using the same rotated-extent test
    /// as the resolve pass, in a newly allocated array. Pairs filtered out by same-side-only rules
    /// are skipped.
    /// </summary>
    public static ExclusionRegion[] GetRegionsEffected( ExclusionRegion region1 )
    {
        List< ExclusionRegion > result = new List< ExclusionRegion >();
        FixedVector2 position1 = region1.entity.Position2d;

        for( int j = 0; j < _activeExclusionRegions.Count; j++ )
        {
            ExclusionRegion region2 = _activeExclusionRegions[ j ];
            FixedVector2 position2 = region2.entity.Position2d;
            if( region1 == region2 )
            {
                continue;
            }

            FixedVector2 normal = position2 - position1;
            FixedFloat range = normal.Normalize();

            if( ( region1.Definition.SameSideOnly == true || region2.Definition.SameSideOnly == true ) && region1.entity.Side != region2.entity.Side )
            {
                continue;
            }

            if( range == FixedFloat.Zero )
            {
                // When two regions share a position, the direction falls back to region1's facing
                // so extents can still be measured.
                normal = FixedVector2.RotationVector( region1.entity.Rotation );
            }

            // A cheap circular test on MaxDimension comes first, and the rotated extents are
            // computed only for pairs that pass it.
            if( range < region2.Definition.MaxDimension + region1.Definition.MaxDimension )
            {
                FixedFloat angle	 = FixedVector2.AngleFromDirection( normal );
                FixedFloat relativeAngle1 = angle - region1.entity.Rotation;
                FixedFloat relativeAngle2 = angle - region2.entity.Rotation;
                FixedVector2 relativeVector1 = FixedVector2.RotationVector( relativeAngle1 );
                FixedVector2 relativeVector2 = FixedVector2.RotationVector( relativeAngle2 );

                FixedFloat maxRange1 = FixedFloat.Abs( region1.Definition.Size.y * relativeVector1.y ) + FixedFloat.Abs( region1.Definition.Size.x * relativeVector1.x );
                FixedFloat maxRange2 = FixedFloat.Abs( region2.Definition.Size.y * relativeVector2.y ) + FixedFloat.Abs( region2.Definition.Size.x * relativeVector2.x );

                if( range < maxRange1 + maxRange2 )
                {
                    result.Add( region2 );
                }
            }
        }

        return result.ToArray();
    }

    /// <summary>
    /// Returns right scaled by scale, flipped if needed to lie on the same side as direction. With
    /// right (1,0) and direction (-1,1), the dot is negative, so the result is (-scale,0).
    /// </summary>
    private static FixedVector2 GetSidewaysVector( FixedVector2 direction, FixedVector2 right, FixedFloat scale )
    {
       FixedVector2 sidewaysVector = right * scale;

        if( FixedVector2.Dot( direction, right ) < FixedFloat.Zero )
        {
            sidewaysVector.x = -sidewaysVector.x;
            sidewaysVector.y = -sidewaysVector.y;
        }

        return sidewaysVector;
    }

    private static void ResolveObstacleIntersections( ExclusionRegion region1, FixedVector2 position1 )
    {
        for( int j = 0; j < _obstacleExclusionRegions.Count; j++ )
        {
            ExclusionRegion region2 = _obstacleExclusionRegions[ j ];
            FixedVector2 position2 = region2.entity.Position2d;

            FixedVector2 normal = position2 - position1;
            // Distance from region1's centre to the nearest point of the obstacle rectangle; it is
            // zero when the centre lies inside.
            FixedFloat range = ( region2.ObstacleRegion.GetClosestPoint( position1 ) - position1 ).magnitude;
            
            if( ( region1.Definition.SameSideOnly == true || region2.Definition.SameSideOnly == true ) && region1.entity.Side != region2.entity.Side )
            {
                continue;
            }

            if( normal == FixedVector2.Zero )
            {
                normal = FixedVector2.RotationVector( region1.entity.Rotation );
            }
            // normal points from region1 toward the obstacle's centre, or along region1's facing
            // when the centres coincide.
            normal.Normalize();

            // Only obstacles closer than region1's MaxDimension push.
            if( range < region1.Definition.MaxDimension )
            {
                FixedFloat angle	 = FixedVector2.AngleFromDirection( normal );
                FixedFloat relativeAngle1 = angle - region1.entity.Rotation;
                FixedVector2 relativeVector1 = FixedVector2.RotationVector( relativeAngle1 );

                FixedFloat maxRange1 = FixedFloat.Abs( region1.Definition.Size.y * relativeVector1.y ) + FixedFloat.Abs( region1.Definition.Size.x * relativeVector1.x );

                // Penetration is clamped to zero or below and quadrupled, so there is never
                // attraction. A range of 1 against a reach of 1.5 gives -2, which pushes region1
                // away from the obstacle.
                FixedFloat distance = FixedFloat.Min( range - maxRange1, FixedFloat.Zero ) * FixedFloat.FromIntValue( 4 );
                FixedFloat scale    = FixedFloat.One;

                region1.ResolvedForces += normal * ( distance * scale );
            }
        }
    }

    private static void ResolveActiveintersection( ExclusionRegion region1, FixedVector2 position1, ExclusionRegion region2, FixedVector2 position2 )
    {
        FixedVector2 normal = position2 - position1;
        // normal becomes the unit direction from region1 to region2, and range is their centre
        // distance.
        FixedFloat range = normal.Normalize();

        if( range == FixedFloat.Zero )
        {
            normal = FixedVector2.RotationVector( region1.entity.Rotation );
        }

        if( range < region2.Definition.MaxDimension + region1.Definition.MaxDimension )
        {
            // The normalised variant fits because normal is a unit vector on both paths above.
            FixedFloat angle	 = FixedVector2.AngleFromNormalisedDirection( normal );
            FixedFloat relativeAngle1 = angle - region1.entity.Rotation;
            FixedFloat relativeAngle2 = angle - region2.entity.Rotation;
            FixedVector2 relativeVector1 = FixedVector2.RotationVector( relativeAngle1 );
            FixedVector2 relativeVector2 = FixedVector2.RotationVector( relativeAngle2 );

            FixedFloat maxRange1 = FixedFloat.Abs( region1.Definition.Size.y * relativeVector1.y ) + FixedFloat.Abs( region1.Definition.Size.x * relativeVector1.x );
            FixedFloat maxRange2 = FixedFloat.Abs( region2.Definition.Size.y * relativeVector2.y ) + FixedFloat.Abs( region2.Definition.Size.x * relativeVector2.x );

            if( range < maxRange1 + maxRange2 )
            {
                // Overlap is clamped and quadrupled: a distance of 2 with reaches of 1.5 each
                // gives (2-3)·4 = -4.
                FixedFloat distance = FixedFloat.Min( range - maxRange2 - maxRange1, FixedFloat.Zero ) * FixedFloat.FromIntValue( 4 );

                // Each region moves by the other's share of the total push scale. Scales of 1 and
                // 3 give scale2 = 0.75 and scale1 = 0.25. So region1 moves 3 units away and
                // region2 moves 1, and the larger scale moves less.
                FixedFloat scale2    = region2.Definition.PushScale / ( region1.Definition.PushScale + region2.Definition.PushScale );
                FixedFloat scale1    = region1.Definition.PushScale / ( region1.Definition.PushScale + region2.Definition.PushScale );

                FixedVector2 directionalForce1 = normal * ( distance * scale2 );
                FixedVector2 directionalForce2 = normal * -( distance * scale1 );

                // Regions on different sides just split the push; the moving and sideways rules
                // below apply only between allies.
                if( region1.entity.Side == region2.entity.Side )
                {
                    // Each dot is low when that region faces toward its partner. Below the
                    // threshold, a sideways slide of half its push magnitude is added to help it
                    // pass.
                    FixedFloat region1Dot = FixedVector2.Dot( -normal, region1.entity.At );
                    FixedFloat region2Dot = FixedVector2.Dot( normal, region2.entity.At );

                    if( region1.Moving == true )
                    {
                        if( region2.Moving == true )
                        {
                            if( region1Dot < MinAngleInAlignment )
                            {
                                directionalForce1 += GetSidewaysVector( -normal, region1.entity.Right, -distance * scale2 * FixedFloat.Half );
                            }

                            if( region2Dot < MinAngleInAlignment )
                            {
                                directionalForce2 += GetSidewaysVector( normal, region2.entity.Right, -distance * scale1 * FixedFloat.Half );
                            }
                        }
                        else
                        {
                            // A mover with at least the stationary region's push scale gets no
                            // push and hands the full push to the other region. With a distance of
                            // -4, force2 becomes 4 along normal; otherwise the mover only slides
                            // sideways.
                            if( region1.Definition.PushScale >= region2.Definition.PushScale )
                            {
                                directionalForce2 -= directionalForce1;
                                directionalForce1  = FixedVector2.Zero;
                            }
                            else
                            {
                                if( region1Dot < MinAngleInAlignment )
                                {
                                    directionalForce1 += GetSidewaysVector( -normal, region1.entity.Right, -distance * scale2 * FixedFloat.Half );
                                }
                            }
                        }
                    }
                    else
                    {
                        if( region2.Moving == true )
                        {
                            // This mirrors the branch above with the two roles swapped.
                            if( region2.Definition.PushScale >= region1.Definition.PushScale )
                            {
                                directionalForce1 -= directionalForce2;
                                directionalForce2 = FixedVector2.Zero;
                            }
                            else
                            {
                                if( region2Dot < MinAngleInAlignment )
                                {
                                    directionalForce2 += GetSidewaysVector( normal, region2.entity.Right, -distance * scale1 * FixedFloat.Half );
                                }
                            }
                        }
                        else
                        {
                            // just sit there
                        }
                    }
                }

                // Forces are accumulated because one region can appear in many pairs within a
                // pass.
                region1.ResolvedForces += directionalForce1;
                region2.ResolvedForces += directionalForce2;
            }
        }
    }

    public static void ResolveIntersections( FixedFloat elapsedTime )
    {
        for( int i = 0; i < _activeExclusionRegions.Count; i++ )
        {
            // Zeroing first keeps forces from an earlier step from carrying over into this one.
            _activeExclusionRegions[ i ].ResolvedForces = FixedVector2.Zero;
        }

        for( int i = 0; i < _activeExclusionRegions.Count; i++ )
        {
            ExclusionRegion region1 = _activeExclusionRegions[ i ];
            FixedVector2 position1 = region1.entity.Position2d;

            // A region with locked partners resolves only against them. Partners that have locked
            // lists of their own or are disabled are skipped, and no same-side check applies here.
            if( region1.LockedRegions != null )
            {
                for( int j = 0; j < region1.LockedRegions.Length; j++ )
                {
                    ExclusionRegion region2 = region1.LockedRegions[ j ];
                    if( region2.LockedRegions != null )
                    {
                        continue;
                    }

                    if( region2.Enabled == false )
                    {
                        continue;
                    }

                    FixedVector2 position2 = region2.entity.Position2d;
                    
                    ResolveActiveintersection( region1, position1, region2, position2 );
                }

                continue;
            }
            
            ResolveObstacleIntersections( region1, position1 );

            // Starting at i + 1 handles each unordered pair once, with both regions getting their
            // forces from that single call. Regions with locked lists are never paired here.
            for( int j = i + 1; j < _activeExclusionRegions.Count; j++ )
            {
                ExclusionRegion region2 = _activeExclusionRegions[ j ];
                if( region2.LockedRegions != null )
                {
                    continue;
                }

                if( ( region1.Definition.SameSideOnly == true || region2.Definition.SameSideOnly == true ) && region1.entity.Side != region2.entity.Side )
                {
                    continue;
                }

                FixedVector2 position2 = region2.entity.Position2d;
               
                ResolveActiveintersection( region1, position1, region2, position2 );
            }
        }

        // Movement happens after all forces are computed, so the order in which pairs are visited
        // does not change the outcome.
        ApplyResolvedForces( elapsedTime );
    }

    /// <summary>
    /// Returns obstacles whose centre lies within MaxDimension + radius of position, in the shared
    /// search list. Callers must finish with it, or copy it, before calling again.
    /// </summary>
    public static List< ExclusionRegion > GetObstacles( FixedVector2 position, FixedFloat radius )
    {
        _searchResults.Clear();
        for( int i = 0; i < _obstacleExclusionRegions.Count; i++ )
        {
            ExclusionRegion region2 = _obstacleExclusionRegions[ i ];

            FixedVector2 position2 = region2.entity.Position2d;

            FixedVector2 normal = position2 - position;
            FixedFloat range = normal.Normalize();

            if( range < region2.Definition.MaxDimension + radius )
            {
                _searchResults.Add( region2 );
            }
        }
       
        return _searchResults;
    }
}
