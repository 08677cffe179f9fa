/*
 * Trap that explodes as soon as any targetable enemy other than air or sea support lies within its
 * shooter's RangeMin..Range band. Otherwise, a mobile trap retargets and moves toward its target.
 * Exploding applies ring damage and fires the effect only when deployed, and it marks the trap for
 * death in every case. An immobile trap also explodes when killed.
 */
using System;
using System.Collections.Generic;
using ZergRush;
using ZergRush.ReactiveUI;

public class AITrapRange : AIControllerBase
{
    bool _exploded;

    public AITrapRange(Entity entity) : base(entity)
    {
        
    }

    #region Event Handling

    public override void OnDeployed()
    {
        base.OnDeployed();
    }

    public override void OnKilled()
    {
        // Only immobile traps explode on death. Mobile ones just run their death spawns and death
        // damage.
        if (!_exploded && _entity.Movement == null)
        {
            Explode();
        }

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

    #endregion

    #region Update
    
    public override void Update(FixedFloat elapsedTime)
    {
        // The range check runs before targeting, so a nearby enemy triggers the trap even if it is
        // not the current target.
        if (AnyTargetInRange())
        {
            if (!_exploded)
            {
                Explode();
            }
        }
        else if (CanMove)
        {
            UpdateTargetting();
            UpdateMoveTowardsTarget(elapsedTime);
        }
    }

    /// <summary>
    /// Returns on the first qualifying enemy. For example, with RangeMin 0 and RangeMax 3, an enemy
    /// at distance 2.5 triggers it.
    /// </summary>
    private bool AnyTargetInRange()
    {
        BattleRoom battle = Singleton<BattleManager>.Instance.CurrentGame;

        List<Entity> enemies = battle.World.GetEnemies(_entity.Side);

        FixedFloat distance = FixedFloat.Zero;
        FixedFloat minRange = _entity.Shooter.Definition.RangeMin;
        FixedFloat maxRange = _entity.Shooter.Definition.Range;
        foreach (Entity enemy in enemies)
        {
            if (enemy.CardType == CardType.AirSupport || enemy.CardType == CardType.SeaSupport)
                continue;

            if (!enemy.IsTargetable)
                continue;

            // Target bounds
            // Distance between entities
            distance = Targeting.DistanceBetweenEntities(_entity, enemy);

            if (distance <= maxRange && distance >= minRange)
                return true;
        }
        return false;
    }

    /// <summary>
    /// _exploded is set first, so any later call, including one from OnKilled, does nothing.
    /// </summary>
    public void Explode()
    {
        if (!_exploded)
        {
            _exploded = true;

            if (_entity.Model != null)
            {
                _entity.Model.AnimationState.SetMoving(false);
            }
            if (_entity.ExclusionRegion != null)
            {
                _entity.ExclusionRegion.Moving = false;
            }
            // A trap that is not yet deployed is removed without damage or effect.
            if (_entity.Deploy.IsDeployed)
            {
                //damage
                if (_entity.Damage != null)
                {
                    _entity.Damage.SetupDamageImpactRing();
                }
                //particles
                if (_entity.Shooter != null)
                {
                    _entity.Shooter.FireAtPosition(_entity.Position);
                }
            }

            _entity.AIAgent.MarkForDeath();
        }
    }
        
    #endregion
}
