/*
 * Controller for a dropped buff carrier. On the first update, a SeaSupport entity disables its
 * buff, fires one projectile per payload target and schedules a delivery callback for each at that
 * projectile's travel time. A delivery moves the entity onto the target, enables the buff and
 * marks setup done. From then on it fires at its own position while the buff stays enabled. Once
 * the buff turns off after setup, it plays death and is marked for removal.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIDamageBuffEntries : AIControllerBase
{
    /// <summary>
    /// Set by the first payload delivery. It separates "buff not yet enabled because still
    /// dropping" from "buff has switched itself off", and only the second case removes the entity.
    /// </summary>
    bool _setup;
    /// <summary>
    /// Makes the drop happen at most once. It is also set for entities that are not SeaSupport,
    /// which never drop.
    /// </summary>
    bool _fired;

    public AIDamageBuffEntries(Entity entity) : base(entity)
    {

    }

    public override void OnDeployed()
    {
        base.OnDeployed();
    }

    public override void OnKilled()
    {
        base.OnKilled();
    }

    public override void Update(FixedFloat elapsedTime)
    {
        if (!_fired)
        {
            if (_entity.Definition.CardType == CardType.SeaSupport)
            {
                //disable the buff controller so it doesn't do anything while it's dropping
                if (_entity.BuffPlugin != null)
                {
                    _entity.BuffPlugin.Enable(false);
                }

                if (_entity.Shooter != null && _entity.Payload != null)
                {
                    // A projectile and a timed delivery are created per payload index, from 0 to
                    // NumPayloads - 1.
                    for (int i = 0; i < _entity.Payload.NumPayloads; i++)
                    {
                        _entity.Shooter.FireAtPosition(FixedVector3.FromVector2(_entity.Payload.GetPayloadTarget(i)));

                        FixedVector2 toPayload = _entity.Payload.GetPayloadTarget(i) - _entity.Position2d;
                        // Drop time is the spawn delay plus distance divided by speed. For
                        // example, a delay of 0.5, distance 10 and speed 5 give 2.5. A zero speed
                        // skips the division, so the payload lands after the spawn delay alone.
                        FixedFloat dropTime = _entity.Shooter.Definition.ProjectileSpawnDelay;
                        if (_entity.Shooter.Definition.ProjectileSpeed > FixedFloat.Zero)
                        {
                            dropTime += (toPayload.magnitude / _entity.Shooter.Definition.ProjectileSpeed);
                        }

                        // The payload index is passed as the first event argument and cast back in
                        // DeliveredPayload.
                        GameSimulation.Instance.TimedEventManager.AddTimedEvent(dropTime, DeliveredPayload, i);
                    }
                }
            }

            _fired = true;
        }

        if (_entity.BuffPlugin != null)
        {
            if (_entity.BuffPlugin.IsEnabled())
            {
                UpdateFiring(elapsedTime);
            }
            else if(_setup)
            {
                if (_entity.Model != null)
                {
                    _entity.Model.AnimationState.SetDead(true);
                }
                _entity.AIAgent.MarkForDeath();
            }
        }
    }

    /// <summary>
    /// Each delivery snaps the entity to that payload's target. With several payloads, the last one
    /// delivered decides where the entity ends up.
    /// </summary>
    void DeliveredPayload(object index, object notused1, object notused2, object notused3)
    {
        if (_entity.Payload != null)
        {
            _entity.Payload.DeliveredPayload((int)index);
            _entity.Position2d = _entity.Payload.GetPayloadTarget((int)index);

            _setup = true;

            if (_entity.BuffPlugin != null)
            {
                _entity.BuffPlugin.Enable(true);
            }
            if (_entity.Model != null)
            {
                _entity.Model.AnimationState.SetMoving(true);
            }
        }
    }

    /// <summary>
    /// Fires at the entity's own position instead of at a target, and clears the lock when the
    /// shooter reports true.
    /// </summary>
    protected override void UpdateFiring(FixedFloat elapsedTime)
    {
        if (_entity.Shooter.UpdateFiringAtPosition(elapsedTime, _entity.Position))
        {
            LockedOnTarget = false;
        }
    }
}
