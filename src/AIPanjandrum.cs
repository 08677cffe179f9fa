/*
 * Self-propelled charge. After a startup delay, during which its animation speeds up, it travels
 * along x toward the enemy support location's x and accelerates from MinSpeed to MaxSpeed. Each
 * moving update it scans enemy and friendly towers, vehicles and non-barbed-wire buildings that
 * deploy to land, looking for any inside an axis-aligned trigger box. A hit makes it explode with
 * damage scaled by its current speed, and it is then removed. It is also removed on reaching its
 * destination, and it explodes if killed.
 */
using System.Collections.Generic;
using ZergRush;
using ZergRush.ReactiveUI;



public class AIPanjandrum : AIControllerBase
{
    /// <summary>
    /// Guards Explode so damage is applied once, whether triggered by contact or by OnKilled.
    /// </summary>
    bool _exploded;
    /// <summary>
    /// False during the startup delay and true once travel has begun.
    /// </summary>
    bool _moving;
    /// <summary>
    /// Zero until travel begins, then MinSpeed rising toward MaxSpeed. DamageScale reads this
    /// value.
    /// </summary>
    FixedFloat _currentSpeed;

    /// <summary>
    /// Counts down from the definition's StartupDelay.
    /// </summary>
    FixedFloat _startUpDelay;

    /// <summary>
    /// Keeps the entity's own y and takes x from the enemy support location, so the path runs along
    /// x only.
    /// </summary>
    FixedVector2 _destination;

    #region Init

    public AIPanjandrum(Entity entity) : base(entity)
    {
        _startUpDelay = entity.Definition.PanjandrumDefinition.StartupDelay;
    }

    #endregion

    #region Event Handling

    public override void OnDeployed()
    {
        base.OnDeployed();
    }

    /// <summary>
    /// The animator speed is reset to normal in case death happens mid-startup while the animation
    /// is slowed.
    /// </summary>
    public override void OnKilled()
    {
        if (_entity.Model != null)
        {
            _entity.Model.AnimationState.AnimatorSpeed = 1.0f;
        }

        Explode();

        base.OnKilled();
    }

    #endregion

    /// <summary>
    /// DamageMultiplier is set before Impact so the speed-based scale applies to this blast.
    /// </summary>
    void Explode()
    {
        if (!_exploded)
        {
            _exploded = true;

            if (_entity.Model != null)
            {
                _entity.Model.AnimationState.SetMoving(false);
                _entity.Model.AnimationState.Fire(true);
            }

            if (_entity.Damage != null)
            {
                _entity.Damage.DamageMultiplier = DamageScale;
                _entity.Damage.Impact(null, _entity.Position, _entity.Side, _entity.Rotation);
            }

            if (_entity.ExclusionRegion != null)
            {
                _entity.ExclusionRegion.Moving = false;
            }
        }
    }

    #region Update

    public override void Update(FixedFloat elapsedTime)
    {
        if (!_moving)
        {
            //start up delay, turn on animation
            _startUpDelay -= elapsedTime;
            // During startup the animator speed ramps from 0 to 1. For example, with StartupDelay
            // 2 and 1.5 remaining, the speed is 1 - 0.75 = 0.25.
            if (_startUpDelay <= FixedFloat.Zero)
            {
                _moving = true;

                _currentSpeed = _entity.Definition.PanjandrumDefinition.MinSpeed;

                //find end
                FixedVector2 targetLocation = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetSupportLocation((_entity.Side + 1) % 2);
                // (Side + 1) % 2 selects the other of sides 0 and 1.
                _destination = _entity.Position2d;
                _destination.x = targetLocation.x;

                if (_entity.Model != null)
                {
                    _entity.Model.AnimationState.AnimatorSpeed = 1f;
                    _entity.Model.AnimationState.SetMoving(true);
                }
            }
            else
            {
                if (_entity.Model != null)
                {
                    _entity.Model.AnimationState.AnimatorSpeed = 1f - (float)(_startUpDelay / _entity.Definition.PanjandrumDefinition.StartupDelay);
                }
            }
        }
        else
        {
            // Speed grows by Acceleration times elapsed time and is capped at MaxSpeed. For
            // example, with MinSpeed 2, Acceleration 1 and MaxSpeed 4, the cap is reached after 2
            // time units.
            _currentSpeed += _entity.Definition.PanjandrumDefinition.Acceleration * elapsedTime;
            if (_currentSpeed > _entity.Definition.PanjandrumDefinition.MaxSpeed)
            {
                _currentSpeed = _entity.Definition.PanjandrumDefinition.MaxSpeed;
            }

            _entity.Movement.OverloadedSpeed(_currentSpeed);
            _entity.Movement.MoveTowardsLocation(elapsedTime, _destination);

            // The trigger is checked after moving. Reaching the destination exactly without a
            // trigger marks the entity for death without calling Explode.
            if (DetectTriggerAndFire())
            {
                Explode();
                _entity.AIAgent.MarkForDeath();
            }
            else if (_destination == _entity.Position2d)
            {
                _entity.AIAgent.MarkForDeath();
            }
        }

        base.Update(elapsedTime);
    }

    /// <summary>
    /// Detect any unit inside the trigger region
    /// </summary>
    bool DetectTriggerAndFire()
    {
        // Scans every candidate rather than stopping at the first match, and returns true if any
        // lies inside the trigger box.
        bool foundTarget = false;

        //axes
        FixedVector2 xAxis = FixedVector2.xAxis;
        FixedVector2 yAxis = FixedVector2.yAxis;

        //my position
        FixedVector3 position = _entity.Position;

        //my side
        int side = _entity.Side;


        BattleRoom battle = Singleton<BattleManager>.Instance.CurrentGame;

        //get a list of valid enemies
        List<Entity> enemies = battle.World.GetEnemies(side);
        FixedVector2 detectorPos2D = FixedVector2.FromVector3(position);
        FixedVector2 triggerBox = _entity.Definition.PanjandrumDefinition.TriggerRegion;
        for (int ii = enemies.Count - 1; ii >= 0; ii--)
        {
            var enemy = enemies[ii];
            if (enemy.IsTargetable == false)
                continue;

            if (enemy.Deploy != null && !((enemy.Deploy.Definition.DeployedDomain & Domain.Land) != 0))
                continue;

            // Only towers, vehicles and buildings pass this filter, and buildings with a
            // BarbedWire buff controller are excluded.
            if (enemy.Definition.TowerDefinition == null)
                if (enemy.CardType != CardType.Vehicle)
                    if (!(enemy.CardType == CardType.Building && (enemy.BuffPlugin == null || enemy.BuffPlugin.Definition.ControllerType != BuffControllerLibrary.BuffType.BarbedWire)))
                        continue;
            // The per-axis distance must fit within the box on both axes. For example, with a box
            // of (1, 2), a distance of (0.5, 3) misses because 3 > 2.
            FixedVector2 targetDistance = Damage.AxisAlignedDistanceToEntity(detectorPos2D, enemy, xAxis, yAxis);

            if (targetDistance.x > triggerBox.x)
                continue;
            if (targetDistance.y > triggerBox.y)
                continue;

            foundTarget = true;
        }

        //now do the same checks for our own side
        enemies = battle.World.GetEntities(side);
        // The entity's own side is scanned as well, skipping itself, so friendly units also set it
        // off.
        for (int jj = enemies.Count - 1; jj >= 0; jj--)
        {
            var enemy = enemies[jj];
            if (enemy.IsTargetable == false)
                continue;
            if (enemy == _entity) continue;

            if (enemy.Deploy != null && !((enemy.Deploy.Definition.DeployedDomain & Domain.Land) != 0))
                continue;

            if (enemy.Definition.TowerDefinition == null)
                if (enemy.CardType != CardType.Vehicle)
                    if (!(enemy.CardType == CardType.Building && (enemy.BuffPlugin == null || enemy.BuffPlugin.Definition.ControllerType != BuffControllerLibrary.BuffType.BarbedWire)))
                        continue;
            FixedVector2 targetDistance = Damage.AxisAlignedDistanceToEntity(detectorPos2D, enemy, xAxis, yAxis);

            if (targetDistance.x > triggerBox.x)
                continue;
            if (targetDistance.y > triggerBox.y)
                continue;

            foundTarget = true;
        }

        return foundTarget;
    }

    /// <summary>
    /// The scale is 1 at MinSpeed and 2 at MaxSpeed. For example, with MinSpeed 2, MaxSpeed 6 and a
    /// speed of 4, the scale is 1.5. Before travel starts, _currentSpeed is zero, so the same
    /// values give 1 - 0.5 = 0.5.
    /// </summary>
    FixedFloat DamageScale
    {
        get
        {
            return FixedFloat.One + (_currentSpeed - _entity.Definition.PanjandrumDefinition.MinSpeed) / (_entity.Definition.PanjandrumDefinition.MaxSpeed - _entity.Definition.PanjandrumDefinition.MinSpeed);
        }
    }

    #endregion
}
