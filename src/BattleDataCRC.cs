/*
 * XORs the card, tower and battle-parameter data CRCs into one combined checksum.
 */
using UnityEngine;

public static class BattleDataCRC {
    public static int DataCRC {
        get {
            return GameData<GameData_Cards>.Instance.DataCRC ^ GameData<GameData_Towers>.Instance.DataCRC ^ GameData<GameData_BattleParameters>.Instance.DataCRC;
        }
    }
}
