/*
 * One-shot controller. On its first update it fires at its own position if it has a shooter, then
 * schedules its own removal.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIDeathImpact : AIControllerBase
{
    private bool _fired;

    public AIDeathImpact(Entity entity) : base(entity)
    {
    }

    public override void Update(FixedFloat elapsedTime)
    {
        if (!_fired)
        {
            if (_entity.Shooter != null)
            {
                _entity.Shooter.FireAtPosition(_entity.Position);
            }

            // Removal comes FixedFloat.One after the projectile spawn delay. For example, a delay
            // of 0.25 gives 1.25, and an entity without a shooter gives 1.
            FixedFloat removeTime = (_entity.Shooter != null ? _entity.Shooter.Definition.ProjectileSpawnDelay : FixedFloat.Zero) + FixedFloat.One;
            _fired = true;

            GameSimulation.Instance.TimedEventManager.AddTimedEvent(removeTime, MarkForDeath);
        }
    }

    void DeliveredPayload(object index, object notused1, object notused2, object notused3)
    {
        if (_entity.Payload != null)
        {
            _entity.Payload.DeliveredPayload((int)index);
        }
    }

    /// <summary>
    /// Timed-event callback. The AIAgent is checked for null because the entity may have changed by
    /// the time the event runs.
    /// </summary>
    void MarkForDeath(object notused, object notused1, object notused2, object notused3)
    {
        if (_entity.AIAgent != null)
        {
            _entity.AIAgent.MarkForDeath();
        }
    }
}
