/*
 * Controller that fires at a point a fixed distance straight ahead rather than at the target
 * itself. While locked or in range, it stops and turns its body toward the target before firing.
 * While advancing, it keeps firing ahead as it moves.
 */
using System;
using ZergRush;
using ZergRush.ReactiveUI;

public class AIMinesweeper : AIControllerBase
{
    public AIMinesweeper(Entity entity) : base(entity)
    {

    }

    /// <summary>
    /// Forces the shooter's fire playback on deployment. This call assumes a Shooter component is
    /// present.
    /// </summary>
    public override void OnDeployed()
    {
        _entity.Shooter.ForceFirePlay();

        base.OnDeployed();
    }

    public override void OnKilled()
    {
        if (_entity.Spawner != null)
        {
            _entity.Spawner.SpawnOnDeath();
        }

        if (_entity.DeathDamage != null)
        {
            _entity.DeathDamage.SpawnOnDeath();
        }

        base.OnKilled();
    }

    public override void Update(FixedFloat elapsedTime)
    {
        UpdateTargetting();

        if (LockedOnTarget || IsInRangeOfTarget)
        {
            if (_entity.Model != null)
            {
                _entity.Model.AnimationState.SetMoving(false);
            }

            if (_entity.ExclusionRegion != null)
            {
                _entity.ExclusionRegion.Moving = false;
            }

            FixedFloat outWeaponAngle = FixedFloat.Zero;
            // The body is turned toward the target because the firing point in UpdateFiring
            // follows the entity's facing (At), not the target's position.
            FixedVector2 toTarget = _entity.Targeting.Target.Position2d - _entity.Position2d;
            if (_entity.Movement != null)
            {
                _entity.Movement.TurnTowards(toTarget, elapsedTime, out outWeaponAngle);
            }

            UpdateFiring(elapsedTime);
        }
        else if (!IsInRangeOfTarget && CanMove)
        {
            UpdateMoveTowardsTarget(elapsedTime);
            // Firing continues while moving, so the point ahead is struck along the whole path.
            UpdateFiring(elapsedTime);
        }

        base.Update(elapsedTime);
    }

    /// <summary>
    /// The firing point is the entity's position plus At scaled by the shooter's Range. For
    /// example, with Range 6 the point is 6 units ahead along the facing direction.
    /// </summary>
    protected override void UpdateFiring(FixedFloat elapsedTime)
    {
        FixedFloat fireDistance = _entity.Shooter.Definition.Range;
        FixedVector3 firePosition = _entity.Position + FixedVector3.FromVector2(_entity.At * fireDistance);
        if (_entity.Shooter.UpdateFiringAtPosition(elapsedTime, firePosition))
        {
            LockedOnTarget = false;
        }
    }
}
