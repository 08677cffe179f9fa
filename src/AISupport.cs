/*
 * One-shot support strike. On the first update it fires a projectile at every payload target and
 * schedules each payload's delivery at that projectile's travel time. It also schedules its own
 * removal at the latest of those times, so it outlives all deliveries. Without a shooter or
 * payload, removal is scheduled at zero delay.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AISupport : AIControllerBase
{
    private bool _fired;

    public AISupport(Entity entity):base(entity)
    {

    }

    public override void Update(FixedFloat elapsedTime)
    {
        if (!_fired)
        {
            FixedFloat removeTime = FixedFloat.Zero;

            if (_entity.Shooter != null && _entity.Payload != null)
            {
                for (int i = 0; i < _entity.Payload.NumPayloads; i++)
                {
                    _entity.Shooter.FireAtPosition(FixedVector3.FromVector2(_entity.Payload.GetPayloadTarget(i)));

                    FixedVector2 toPayload = _entity.Payload.GetPayloadTarget(i) - _entity.Position2d;
                    // Travel time is the spawn delay plus distance divided by speed. For example,
                    // a delay of 0.5, distance 12 and speed 4 give 3.5. A zero speed leaves only
                    // the delay.
                    FixedFloat dropTime = _entity.Shooter.Definition.ProjectileSpawnDelay;
                    if( _entity.Shooter.Definition.ProjectileSpeed > FixedFloat.Zero )
                    {
                        dropTime += (toPayload.magnitude / _entity.Shooter.Definition.ProjectileSpeed);
                    }
                    

                    // The payload index travels as the first event argument and is cast back to
                    // int in DeliveredPayload.
                    GameSimulation.Instance.TimedEventManager.AddTimedEvent(dropTime, DeliveredPayload, i);

                    // Tracks the latest drop time. For example, drops at 2.0 and 3.5 schedule
                    // removal at 3.5.
                    removeTime = FixedFloat.Max(removeTime, dropTime);
                }
            }

            GameSimulation.Instance.TimedEventManager.AddTimedEvent(removeTime, MarkForDeath);

            _fired = true;
        }
    }

    void DeliveredPayload(object index, object notused1, object notused2, object notused3)
    {
        if (_entity.Payload != null)
        {
            _entity.Payload.DeliveredPayload((int)index);
        }
    }

    void MarkForDeath(object notused, object notused1, object notused2, object notused3)
    {
        if (_entity.AIAgent != null)
        {
            _entity.AIAgent.MarkForDeath();
        }
    }
}
