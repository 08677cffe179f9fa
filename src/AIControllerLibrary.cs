/*
 * Factory that turns an AIType value into the controller instance that will drive a given entity.
 */
using ZergRush;
using ZergRush.ReactiveUI;

public static class AIControllerLibrary
{
    /// <summary>
    /// Each value selects exactly one controller class in CreateController.
    /// </summary>
    public enum AIType
    {
        Generic,
        TrapRange,
        Support,
        Air,
        APC,
        Warship,
        DeathImpact,
        Gurkha,
        Minesweeper,
        Paratrooper,
        DamageBuffEntries,
        Panjandrum,
    }

    /// <summary>
    /// Each enum value has its own case. A value outside the enum, such as a cast integer, matches
    /// no case and leaves controller null, so callers receive null.
    /// </summary>
    public static AIControllerBase CreateController(AIType aiType, Entity entity)
    {
        AIControllerBase controller = null;
        switch(aiType)
        {
            case AIType.Generic: controller = new AIGeneric(entity); break;
            case AIType.TrapRange: controller = new AITrapRange(entity); break;
            case AIType.Support: controller = new AISupport(entity); break;
            case AIType.Air: controller = new AIAirSupport(entity); break;
            case AIType.APC: controller = new AIAPC(entity); break;
            case AIType.Warship: controller = new AIWarship(entity); break;
            case AIType.DeathImpact: controller = new AIDeathImpact(entity); break;
            case AIType.Gurkha: controller = new AIGurkha(entity); break;
            case AIType.Minesweeper: controller = new AIMinesweeper(entity); break;
            case AIType.Paratrooper: controller = new AIParatrooper(entity); break;
            case AIType.DamageBuffEntries: controller = new AIDamageBuffEntries(entity); break;
            case AIType.Panjandrum: controller = new AIPanjandrum(entity); break;
        }

        return controller;
    }
}
