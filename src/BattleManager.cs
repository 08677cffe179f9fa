/*
 * Forwards each update's elapsed time to the current BattleRoom; skips when none is set.
 */
using UnityEngine;

public class BattleManager : Singleton<BattleManager> {
    public BattleRoom CurrentGame;

    public bool FriendlyMatch;

    public void OnUpdate(float elapsedTime) {
        if (CurrentGame != null) {
            CurrentGame.OnUpdate(elapsedTime);
        }
    }
}
