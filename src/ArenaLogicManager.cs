/*
 * Singleton that, on Init, wraps the scene object at BattleEnvironment/ArenaLogic in a new
 * ArenaLogic.
 */
using UnityEngine;

public class ArenaLogicManager : Singleton<ArenaLogicManager> {
    public ArenaLogic ArenaLogic;

    public override void Init() {
        base.Init();
        ArenaLogic = new ArenaLogic(GameObject.Find("BattleEnvironment/ArenaLogic"));
    }

    public override void Shutdown() {
        base.Shutdown();
    }
}
