/*
 * Drives one Entity's battlefield behaviour. Derived controllers override Update and call the
 * protected steps here to retarget, move toward a target or fire. Four flags hold the targeting
 * state for the primary and secondary weapons. The "in range" flags are recomputed from distance
 * on each targeting pass. The "locked" flags are set when firing starts and cleared when the
 * shooter's update returns true or the target dies, so a locked weapon counts as in range at any
 * distance. The event handlers null-check each optional component, while the update helpers expect
 * the components they use to be present.
 */
using System;
using ZergRush;
using ZergRush.ReactiveUI;

public class AIControllerBase
{
    protected readonly Entity _entity;

    /// <summary>
    /// True while the primary target sits inside the shooter's RangeMin..Range band, or the primary
    /// weapon is locked, and the entity is not jumping. Both IsAgroLocked and IsInRangeOfTarget
    /// report this flag.
    /// </summary>
    bool _inRangeOfTarget;
    /// <summary>
    /// Set by UpdateFiring and cleared when the shooter reports true or the target dies. While set,
    /// UpdateInRangeOfTarget treats any distance as in range.
    /// </summary>
    bool _lockedOnTarget;

    /// <summary>
    /// Secondary-weapon counterparts of the two primary flags, kept by the same rules.
    /// </summary>
    bool _lockedOnSecondaryTarget;
    bool _inRangeOfSecondaryTarget;



    public AIControllerBase(Entity entity)
    {
        _entity = entity;
    }

    #region Event Handling

    /// <summary>
    /// Stops the shooter and buff sounds, then picks the win or loss animation by comparing this
    /// entity's side with winningSide.
    /// </summary>
    public virtual void OnBattleEnded(int winningSide)
    {
        if (_entity.Shooter != null)
        {
            _entity.Shooter.StopSound();
        }

        if (_entity.BuffPlugin != null)
        {
            _entity.BuffPlugin.TerminateSound();
        }

        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.TriggerWinLossAnimation(_entity.Side == winningSide);
        }
    }

    /// <summary>
    /// Switches the animation from the deploying state to the deployed state. Derived controllers
    /// that skip this call never set the deployed flag here.
    /// </summary>
    public virtual void OnDeployed()
    {
        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.SetDeploying(false);
            _entity.Model.AnimationState.SetDeployed(true);
        }
    }

    public virtual void OnKilled()
    {
        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.SetMoving(false);

            // The dead animation flag is only set directly when there is no DeathDamage component.
            if (_entity.DeathDamage == null)
            {
                _entity.Model.AnimationState.SetDead(true);
            }
        }

        if( _entity.Health != null )
        {
            if( _entity.Health.Definition.DeathSound != null )
            {
                _entity.Health.Definition.DeathSound.PlayFromBattle(1.0f, false);
            }

            // Haptics need both a BattleManager instance and a running game, because they depend
            // on which side the local player is on.
            if( Singleton<BattleManager>.Instance != null &&
                Singleton<BattleManager>.Instance.CurrentGame != null )
            {
                // The death of an entity not on the local player's side triggers the success
                // haptic. The loss of one of the player's own entities triggers the failure
                // haptic.
                if( _entity.Side != Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerSide )
                {
                    if( _entity.Health.Definition.DeathSuccessHaptic != null )
                    {
                        _entity.Health.Definition.DeathSuccessHaptic.Trigger();
                    }
                }
                else
                {
                    if( _entity.Health.Definition.DeathFailureHaptic != null )
                    {
                        _entity.Health.Definition.DeathFailureHaptic.Trigger();
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Reports the range flag, not the lock flag.
    /// </summary>
    public virtual bool IsAgroLocked()
    {
        return _inRangeOfTarget;
    }

    /// <summary>
    /// Does nothing in the base class. Each concrete controller supplies its own per-tick logic.
    /// </summary>
    public virtual void Update(FixedFloat elapsedTime) { }

    #region Update

    /// <summary>
    /// While travelling, the turret is turned back toward local angle zero at the shooter's
    /// rotation speed, and the exclusion region is flagged as moving. Movement then advances toward
    /// the current primary target.
    /// </summary>
    protected virtual void UpdateMoveTowardsTarget(FixedFloat elapsedTime)
    {
        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.SetMoving(true);

            if (_entity.Shooter != null)
            {
                if (_entity.Model.TurretNode.HasNode)
                {
                    _entity.Model.TurretNode.TurnLocalTowards(FixedFloat.Zero, elapsedTime, _entity.Shooter.Definition.TurretRotationSpeed);
                }

                _entity.Shooter.UpdateMovingTowardsTarget(elapsedTime);
            }
        }

        if (_entity.ExclusionRegion != null)
        {
            _entity.ExclusionRegion.Moving = true;
        }

        _entity.Movement.MoveTowardsTarget(elapsedTime, _entity.Targeting.Target);
    }

    /// <summary>
    /// The lock is taken before firing, so the next range check keeps this weapon engaged whatever
    /// the distance. A true result from the shooter releases the lock, and range is then judged on
    /// distance again.
    /// </summary>
    protected virtual void UpdateSecondaryFiring(FixedFloat elapsedTime)
    {
        if (!LockedOnSecondaryTarget)
        {
            LockedOnSecondaryTarget = true;
        }

        if (_entity.SecondaryShooter.UpdateFiringAtTarget(elapsedTime, _entity.SecondaryTargeting.Target))
        {
            LockedOnSecondaryTarget = false;
        }
    }

    /// <summary>
    /// Only acts for a secondary weapon that aims independently, meaning LinkedToPrimaryFire is
    /// off. It re-centres that turret, keeps the shooter in its moving state and drops the
    /// secondary lock.
    /// </summary>
    protected virtual void UpdateSecondaryIdle(FixedFloat elapsedTime)
    {
        if (_entity.SecondaryShooter != null &&
            !_entity.SecondaryTargeting.Definition.LinkedToPrimaryFire)
        {
            if (_entity.Model != null && _entity.Model.SecondaryTurretNode.HasNode)
            {
                _entity.Model.SecondaryTurretNode.TurnLocalTowards(FixedFloat.Zero, elapsedTime, _entity.SecondaryShooter.Definition.TurretRotationSpeed);
            }

            _entity.SecondaryShooter.UpdateMovingTowardsTarget(elapsedTime);

            LockedOnSecondaryTarget = false;
        }
    }

    /// <summary>
    /// Stops the walk animation and the exclusion-region movement before firing. It then applies
    /// the same lock rules as the secondary weapon to the primary shooter.
    /// </summary>
    protected virtual void UpdateFiring(FixedFloat elapsedTime)
    {
        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.SetMoving(false);
        }

        if (_entity.ExclusionRegion != null)
        {
            _entity.ExclusionRegion.Moving = false;
        }

        if (!LockedOnTarget)
        {
            LockedOnTarget = true;
        }

        if (_entity.Shooter.UpdateFiringAtTarget(elapsedTime, _entity.Targeting.Target))
        {
            LockedOnTarget = false;
        }
    }

    protected virtual void UpdateSpawning(FixedFloat elapsedTime)
    {
        _entity.Spawner.UpdateDeploy(elapsedTime);
    }

    protected virtual void UpdateCommandPoints(FixedFloat elapsedTime)
    {
        _entity.CommandPointGenerator.UpdateGeneration(elapsedTime);
    }

    /// <summary>
    /// Order matters here. Dead targets are replaced first, then the range flags are refreshed so a
    /// drifting target is noticed. A fresh target is searched for only when the current one is out
    /// of range, so an in-range target is kept. Last, the aiming animation follows the primary
    /// range flag.
    /// </summary>
    protected virtual void UpdateTargetting()
    {
        UpdateDeadTarget();

        UpdateInRangeOfTarget();
        if (_entity.SecondaryTargeting != null )
        {
            UpdateInRangeOfSecondaryTarget();
        }
        

        // After a new search the range is re-checked immediately, so firing can begin on this same
        // tick.
        if (!_inRangeOfTarget)
        {
            _entity.Targeting.UpdateTargetting();
            UpdateInRangeOfTarget();
        }

        // A secondary weapon linked to primary fire never picks its own target here.
        if (_entity.SecondaryTargeting != null &&
            !_entity.SecondaryTargeting.Definition.LinkedToPrimaryFire &&
            !_inRangeOfSecondaryTarget)
        {
            _entity.SecondaryTargeting.UpdateTargetting();

            UpdateInRangeOfSecondaryTarget();
        }

        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.SetAiming(_inRangeOfTarget);
        }
    }

    /// <summary>
    /// When a target has died, the lock is dropped and a replacement is looked for. If no
    /// replacement exists, the range flag is cleared directly instead of being recomputed.
    /// </summary>
    private void UpdateDeadTarget()
    {
        if (_entity.Targeting.Target != null)
        {
            if( !_entity.Targeting.Target.IsAlive )
            {
                LockedOnTarget = false;

                _entity.Targeting.UpdateTargetting();
                if( _entity.Targeting.Target == null )
                {
                    _inRangeOfTarget = false;
                }
                else
                {
                    UpdateInRangeOfTarget();
                }
            }
        }

        if (_entity.SecondaryTargeting != null &&
            _entity.SecondaryTargeting.Target != null )
        {
            if( !_entity.SecondaryTargeting.Target.IsAlive )
            {
                LockedOnSecondaryTarget = false;
                _entity.SecondaryTargeting.UpdateTargetting();
                if( _entity.SecondaryTargeting.Target == null )
                {
                    _inRangeOfSecondaryTarget = false;
                }
                else
                {
                    UpdateInRangeOfSecondaryTarget();
                }
            }
        }
    }

    /// <summary>
    /// A jumping entity is never in range. A locked entity is in range at any distance. For
    /// example, with RangeMin 2 and Range 8, a distance of 5 is in range but a distance of 1 is
    /// not. SetupFiring runs only on the false-to-true transition, so it fires once per engagement.
    /// </summary>
    void UpdateInRangeOfTarget()
    {
        if (_entity.Targeting.Target != null)
        {
            FixedFloat distance = _entity.Targeting.DistanceFromTarget;

            bool jumping = _entity.Movement != null && _entity.Movement.Jumping;
            if (!jumping && (LockedOnTarget || 
                        (distance <= _entity.Shooter.Definition.Range && 
                         distance >= _entity.Shooter.Definition.RangeMin)))
            {
                if (!_inRangeOfTarget)
                {
                    _inRangeOfTarget = true;
                    _entity.Shooter.SetupFiring();
                }
            }
            else
            {
                _inRangeOfTarget = false;
            }
        }
        else
        {
            _inRangeOfTarget = false;
        }
    }

    /// <summary>
    /// Mirrors UpdateInRangeOfTarget for the secondary weapon and also tolerates a missing
    /// SecondaryTargeting.
    /// </summary>
    void UpdateInRangeOfSecondaryTarget()
    {
        if (_entity.SecondaryTargeting != null &&
            _entity.SecondaryTargeting.Target != null)
        {
            FixedFloat distance = _entity.SecondaryTargeting.DistanceFromTarget;

            bool jumping = _entity.Movement != null && _entity.Movement.Jumping;
            if (!jumping && (LockedOnSecondaryTarget ||
                        (distance <= _entity.SecondaryShooter.Definition.Range &&
                         distance >= _entity.SecondaryShooter.Definition.RangeMin)))
            {
                if (!_inRangeOfSecondaryTarget)
                {
                    _inRangeOfSecondaryTarget = true;
                    _entity.SecondaryShooter.SetupFiring();
                }
            }
            else
            {
                _inRangeOfSecondaryTarget = false;
            }
        }
        else
        {
            _inRangeOfSecondaryTarget = false;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Each capability property reports only whether the matching component exists on the entity.
    /// </summary>
    public bool CanMove
    {
        get { return _entity.Movement != null; }
    }

    public bool CanSpawn
    {
        get { return _entity.Spawner != null; }
    }

    public bool CanGenerateCommandPoints
    {
        get { return _entity.CommandPointGenerator != null; }
    }

    public bool IsInRangeOfTarget
    {
        get { return _inRangeOfTarget; }
    }

    public bool LockedOnTarget
    {
        get { return _lockedOnTarget; }
        set { _lockedOnTarget = value; }
    }

    public bool IsInRangeOfSecondaryTarget
    {
        get { return _inRangeOfSecondaryTarget; }
    }

    public bool LockedOnSecondaryTarget
    {
        get { return _lockedOnSecondaryTarget; }
        set { _lockedOnSecondaryTarget = value; }
    }

    #endregion
}
