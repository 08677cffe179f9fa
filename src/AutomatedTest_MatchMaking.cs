/*
 * Load test for matchmaking: it starts requests at a fixed rate for generated player ids and logs
 * each result as it completes. Update turns elapsed time into whole insert slots and keeps at most
 * twenty requests in flight at once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AutomatedTest_MatchMaking : AutomatedTest
{
    private const int   NumberToInsert  = 20;
    /// <summary>
    /// Seconds between inserts; 0.05 gives twenty inserts per second.
    /// </summary>
    private const float RateOfInsert    = 0.05f;

    private int         _nextPlayerId   = 0;
    private float       _leftOverTime   = 0;
    
    private List<MatchMakingResult> _matchMakingResults     = new List<MatchMakingResult>();

    public override void Activate()
    {
    }

    public override void Deactivate()
    {
    }

    public override void Update(float elapsedTime)
    {
        _leftOverTime += elapsedTime;
        // Leftover time carries over: 0.12s gives two inserts and keeps 0.02s for the next call.
        int numToInsert = (int)(_leftOverTime / RateOfInsert);
        _leftOverTime -= numToInsert * RateOfInsert;
        
        for(int i = 0; i < numToInsert; i++)
        {
            // The cap counts only pending results, since completed ones are removed below; slots
            // above the cap are dropped.
            if (_matchMakingResults.Count < NumberToInsert)
            {
                _matchMakingResults.Add(ServerAPI_MatchMaking.FindMatch(PlayerManager.Instance.DefaultPlayer.Id + "_" + _nextPlayerId, 1000));
                _nextPlayerId++;
            }
        }

        for(int i = 0; i < _matchMakingResults.Count; i++)
        {
            _matchMakingResults[i].Update();
            if (_matchMakingResults[i].Complete == true)
            {
                string player       = _matchMakingResults[i].PlayerId;
                string roomId       = _matchMakingResults[i].JoinResult;
                float  timeInQueue  = _matchMakingResults[i].TimeInQueue;
                Debug.Log("Player: " + player + " room[" + roomId + "] time:" + timeInQueue);

                _matchMakingResults.RemoveAt(i);
                // Stepping back keeps the loop from skipping the item that shifted into index i.
                i--;
            }
        }
    }
}
