/*
 * Dormant ship that stays inert until its health falls below maximum or the tower count reported
 * for its side is no longer 2. It then plays its deploy sounds and spends the time its turret
 * needs to turn 90 degrees, rotating the turret to face along x toward x = 0. Only after that does
 * it run normal targeting, spawning, moving and firing.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIWarship : AIControllerBase
{
    /// <summary>
    /// Becomes true once an activation condition is met and stays true.
    /// </summary>
    bool _activated;
    /// <summary>
    /// Becomes true once the turret-turning countdown has finished.
    /// </summary>
    bool _online;

    /// <summary>
    /// Remaining turn time, counted down by CheckOnline.
    /// </summary>
    FixedFloat _timeTilOnline;

    /// <summary>
    /// 90 degrees expressed in radians.
    /// </summary>
    readonly FixedFloat _onlineAngle = FixedFloat.FromIntValue(90) * FixedFloat.Deg2Rad;

    public AIWarship( Entity entity ) : base( entity ) {}

    /// <summary>
    /// Intentionally leaves out the base call, so the deployed animation is not set here.
    /// CheckActivated sets it on activation instead.
    /// </summary>
    public override void OnDeployed()
    {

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

    /// <summary>
    /// The update that activates the ship returns straight after StartComingOnline, so targeting
    /// starts on a later tick. On the tick the countdown ends, the update falls through to
    /// targeting.
    /// </summary>
    public override void Update(FixedFloat elapsedTime)
    {
        if (!_activated)
        {
            if (!CheckActivated())
            {
                return;
            }

            StartComingOnline();
            return;
        }
        else if (!_online)
        {
            if (!CheckOnline(elapsedTime))
            {
                return;
            }
        }

        UpdateTargetting();

        if (CanSpawn)
        {
            UpdateSpawning(elapsedTime);
        }

        // Unlike the generic controller there is no lock check, so firing happens only while in
        // range and movement only while out of range.
        if (!IsInRangeOfTarget && CanMove)
        {
            UpdateMoveTowardsTarget(elapsedTime);
        }
        else if (IsInRangeOfTarget )
        {
            UpdateFiring(elapsedTime);
        }

        base.Update(elapsedTime);
    }

    private bool CheckActivated()
    {
        // check if our tower was damaged
        if (_entity.Health.CurrentHealth != _entity.Health.MaxHealth)
            _activated = true;

        // check if an enemy tower died
        BattleRoom battle = Singleton<BattleManager>.Instance.CurrentGame;
        // Activation also happens when this side's tower count is anything other than 2.
        if (battle.BattleState.GetTowerCount(_entity.Side) != 2)
            _activated = true;

        if (_activated && _entity.Model != null)
        {
            _entity.Model.AnimationState.SetDeployed(true);
        }

        return _activated;
    }

    /// <summary>
    /// Turn time is the angle divided by the rotation speed. For example, a speed of π/4 radians
    /// per time unit gives 2 time units.
    /// </summary>
    private void StartComingOnline()
    {
        // start rotating
        _timeTilOnline = _onlineAngle / _entity.Shooter.Definition.TurretRotationSpeed;

        if (_entity.Deploy.Definition.DeploySound != null)
            _entity.Deploy.Definition.DeploySound.PlayFromBattle(1.0f, false);
        if (_entity.Deploy.Definition.DeploySoundSFX != null)
            _entity.Deploy.Definition.DeploySoundSFX.PlayFromBattle(1.0f, false);

    }

    /// <summary>
    /// While time remains, the turret turns gradually. When the time runs out, its rotation is set
    /// exactly to the target angle so no shortfall is left.
    /// </summary>
    private bool CheckOnline(FixedFloat elapsedTime)
    {
        _timeTilOnline -= elapsedTime;
        FixedVector2 towards = new FixedVector2(-_entity.Position2d.x, FixedFloat.Zero);
        if (_timeTilOnline > FixedFloat.Zero)
        {
            if (_entity.Model != null && _entity.Model.TurretNode.HasNode)
            {
                _entity.Model.TurretNode.TurnTowards(towards, elapsedTime, _entity.Shooter.Definition.TurretRotationSpeed, out _);
            }
        }
        else
        {
            if (_entity.Model != null && _entity.Model.TurretNode.HasNode)
            {
                _entity.Model.TurretNode.WorldRotation = FixedVector2.AngleFromDirection(towards);
            }
            _online = true;
        }

        return _online;
    }
}
