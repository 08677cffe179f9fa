/*
 * Default controller. Each update refreshes targets, then runs spawning and command-point
 * generation where those components exist. The secondary weapon fires or idles, and finally the
 * primary weapon fires or the entity moves toward its target.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public class AIGeneric : AIControllerBase
{
    public AIGeneric(Entity entity) : base(entity)
    {
    }

    #region Event Handling

    public override void OnDeployed()
    {
        base.OnDeployed();
    }

    /// <summary>
    /// Death spawns and death damage are triggered before the base handler plays the death
    /// animation, sound and haptics.
    /// </summary>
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

    #endregion

    #region Update

    public override void Update(FixedFloat elapsedTime)
    {
        UpdateTargetting();

        if (CanSpawn)
        {
            UpdateSpawning(elapsedTime);
        }

        if (CanGenerateCommandPoints)
        {
            UpdateCommandPoints(elapsedTime);
        }

        if (LockedOnSecondaryTarget || IsInRangeOfSecondaryTarget )
        {
            UpdateSecondaryFiring(elapsedTime);
        }
        else
        {
            UpdateSecondaryIdle(elapsedTime);
        }

        // A lock keeps the primary weapon firing after the target leaves range. Moving happens
        // only when the entity is neither locked nor in range, and has a Movement component.
        if (LockedOnTarget || IsInRangeOfTarget )
        {
            UpdateFiring(elapsedTime);
        }
        else if (!IsInRangeOfTarget && CanMove)
        {
            UpdateMoveTowardsTarget(elapsedTime);
        }

        base.Update(elapsedTime);
    }

    #endregion
}
