/*
 * Carrier that visits each payload trigger point in turn. Whenever it gets within a small fixed
 * distance of a trigger, it spawns a unit at the matching payload target. Once all triggers are
 * used, it heads for the enemy support location's x and is marked for death on arrival.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIParatrooper : AIControllerBase
{
    /// <summary>
    /// Index of the next payload trigger. It advances by one per delivery.
    /// </summary>
    private int _payloadTarget;

    public AIParatrooper(Entity entity) : base(entity)
    {
    }

    public override void Update(FixedFloat elapsedTime)
    {
        // Without a Payload component the controller does nothing.
        if (_entity.Payload != null)
        {

            FixedVector2 pos = FixedVector2.Zero;

            if (_payloadTarget < _entity.Payload.NumPayloads)
            {
                pos = _entity.Payload.GetPayloadTrigger(_payloadTarget);
            }
            else
            {
                // After the last payload, the entity keeps its y and flies toward the x of the
                // opposite side's support location.
                FixedVector2 targetLocation = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetSupportLocation((_entity.Side + 1) % 2);
                pos = _entity.Position2d;
                pos.x = targetLocation.x;
            }

            _entity.Movement.MoveTowardsLocation(elapsedTime, pos);

            FixedFloat distance = (pos - _entity.Position2d).magnitude;
            // Arrival threshold, given as a raw fixed-point value.
            if (distance < FixedFloat.FromFixedValue(100))
            {
                //spawn payload
                if (_payloadTarget < _entity.Payload.Definition.PayloadTriggers.Length)
                {
                    // The spawner is optional. The payload is recorded as delivered even when
                    // nothing is spawned.
                    if (_entity.Spawner != null)
                    {
                        _entity.Spawner.SpawnAtLocation(_entity.Payload.GetPayloadTarget(_payloadTarget));
                    }
                    _entity.Payload.DeliveredPayload(_payloadTarget);

                    _payloadTarget++;
                }
                else
                {
                    //done
                    _entity.AIAgent.MarkForDeath();
                }
            }
        }
    }
}
