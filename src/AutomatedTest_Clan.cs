/*
 * Runs a scripted clan test as a fixed queue of steps, advancing at most one step per Update.
 * Activate fills the queue: create, wait, disband and reset, then create again and exercise
 * search, join, apply, accept, edit, promote and kick before a final disband. Each action step
 * builds its helper on the first Update and polls it on later ones, moving on once Complete is
 * true. Most helpers work on the clan held by the creator, so Creating must finish before them.
 * After the last step, the finish message is logged once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AutomatedTest_Clan : AutomatedTest
{
    /// <summary>
    /// Steps the test can run; the order in which they run comes from _testStates, not from these
    /// values.
    /// </summary>
    private enum ClanTestState
    {
        Creating = 0,
        Searching,
        Disbanding,
        SearchingByName,
        Waiting,
        Joining,
        Editing,
        Kicking,
        Applying,
        Accepting,
        Promoting,
        Reset
    }

    /// <summary>
    /// Position in _testStates; an index past the end means the test has finished.
    /// </summary>
    private int                             _testStateIndex = 0;
    /// <summary>
    /// A state can appear more than once, as Waiting, Creating and Disbanding do.
    /// </summary>
    private List<ClanTestState>             _testStates         = new List<ClanTestState>();
    /// <summary>
    /// Helpers persist across steps, so a later step of the same kind reuses the existing helper
    /// unless Reset has cleared it.
    /// </summary>
    private Automated_ClanCreator           _creator            = null;
    private Automated_ClanDisbander         _disbander          = null;
    private Automated_ClanSearcher          _searcher           = null;
    private Automated_ClanSearcher          _searcherByName     = null;
    private Automated_ClanJoiner            _joiner             = null;
    private Automated_ClanJoiner            _applier            = null;
    private Automated_ClanKicker            _kicker             = null;
    private Automated_ClanEditor            _informationSetter  = null;
    private Automated_ClanAccepter          _accepter           = null;
    private Automated_ClanPromoter          _promoter           = null;
    private bool                            _announcedFinish    = false;
    /// <summary>
    /// Set by IncrementState and read by Waiting steps to measure a pause of at least three
    /// seconds.
    /// </summary>
    private DateTime                        _stateChangeTime    = new DateTime();

    public override void Activate()
    {
        // The list is not cleared here, so each call to Activate appends another full sequence.
        _testStateIndex = 0;
        // First pass: create a clan, pause, disband it, and then Reset drops every helper so that
        // the second Creating builds a new clan.
        _testStates.Add(ClanTestState.Creating);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Disbanding);
        _testStates.Add(ClanTestState.Reset);
        _testStates.Add(ClanTestState.Waiting);
        // Second pass works on the new clan through search, join, apply, accept, edit, promote and
        // kick, and then disbands it.
        _testStates.Add(ClanTestState.Creating);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Searching);
        _testStates.Add(ClanTestState.SearchingByName);
        // Joining applies ten generated players; Applying and Accepting then handle one more
        // player, clanTestPlayer.
        _testStates.Add(ClanTestState.Joining);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Applying);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Accepting);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Editing);
        _testStates.Add(ClanTestState.Promoting);
        _testStates.Add(ClanTestState.Kicking);
        _testStates.Add(ClanTestState.Waiting);
        _testStates.Add(ClanTestState.Disbanding);
    }

    public override void Deactivate()
    {
    }

    public override void Update(float elapsedTime)
    {
        // An out-of-range index, including one past the last step, goes to OnFinished on every
        // Update.
        if (_testStateIndex >= 0 && _testStateIndex < _testStates.Count) 
        {
            ClanTestState testState = _testStates[_testStateIndex];

            switch (testState) 
            {
                case ClanTestState.Promoting:
                {
                    // The first Update in a state only constructs the helper, which starts its
                    // requests; polling begins on the next Update.
                    if (_promoter == null) 
                    {
                        // Needs _creator.ClanResult, so a Creating step must have completed
                        // earlier in the queue.
                        _promoter = new Automated_ClanPromoter(_creator.ClanResult);
                    } 
                    else 
                    {
                        _promoter.Update();
                        if(_promoter.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.Accepting:
                {
                    if (_accepter == null) 
                    {
                        // Accepts the same player id that the Applying step used.
                        _accepter = new Automated_ClanAccepter(_creator.ClanResult, "clanTestPlayer");
                    } 
                    else 
                    {
                        _accepter.Update();
                        if(_accepter.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.Applying:
                {
                    if (_applier == null) 
                    {
                        _applier = new Automated_ClanJoiner(_creator.ClanResult, "clanTestPlayer");
                    } 
                    else 
                    {
                        _applier.Update();
                        if(_applier.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.Editing:
                {
                    if (_informationSetter == null) 
                    {
                        _informationSetter = new Automated_ClanEditor(_creator.ClanResult);
                    } 
                    else 
                    {
                        _informationSetter.Update();
                        if(_informationSetter.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }
                
                case ClanTestState.Kicking:
                {
                    if (_kicker == null) 
                    {
                        // The kicker removes every member after the first one in the member list.
                        _kicker = new Automated_ClanKicker(_creator.ClanResult, 5);
                    } 
                    else 
                    {
                        _kicker.Update();
                        if(_kicker.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }
                
                case ClanTestState.Joining:
                {
                    if (_joiner == null) 
                    {
                        // Applies ten players, clanTestPlayer0 to clanTestPlayer9, and waits until
                        // the member count has risen by ten.
                        _joiner = new Automated_ClanJoiner(_creator.ClanResult, 10);
                    } 
                    else 
                    {
                        _joiner.Update();
                        if(_joiner.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.Creating:
                {
                    // The creator first tries to load the default player's existing clan and
                    // creates one only if none is found.
                    if (_creator == null) 
                    {
                        _creator = new Automated_ClanCreator("automatedTestClan", "no description");
                    } 
                    else 
                    {
                        _creator.Update();
                        if(_creator.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }
                
                case ClanTestState.Disbanding:
                {
                    if (_disbander == null) 
                    {
                        // Disbands by clan id; the disbander loads its own clan object from the
                        // server.
                        _disbander = new Automated_ClanDisbander(_creator.ClanResult.Information.Id);
                    } 
                    else 
                    {
                        _disbander.Update();
                        if(_disbander.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }
                
                case ClanTestState.Searching:
                {
                    if (_searcher == null) 
                    {
                        // The parameterless searcher looks for clans with space; the one below
                        // searches by the name used at creation.
                        _searcher = new Automated_ClanSearcher();
                    }
                    else 
                    {
                        _searcher.Update();
                        if(_searcher.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.SearchingByName:
                {
                    if (_searcherByName == null) 
                    {
                        _searcherByName = new Automated_ClanSearcher("automatedTestClan");
                    }
                    else 
                    {
                        _searcherByName.Update();
                        if(_searcherByName.Complete == true)
                        {
                            IncrementState();
                        }
                    }

                    break;
                }

                case ClanTestState.Waiting:
                {
                    // Wall-clock seconds since the last IncrementState; elapsedTime plays no part
                    // in this.
                    float elapsedSeconds = (float)((DateTime.Now - _stateChangeTime).TotalSeconds);
                    if(elapsedSeconds >= 3f)
                    {
                        IncrementState();
                    }

                    break;
                }

                case ClanTestState.Reset:
                {
                    // Nulling every helper makes the following steps construct fresh ones, so
                    // Creating and Disbanding run again from the start.
                    _creator = null;
                    _disbander = null;
                    _searcher = null;
                    _searcherByName = null;
                    _joiner = null;
                    _applier = null;
                    _kicker = null;
                    _informationSetter = null;
                    _accepter = null;
                    _promoter = null;
                    // Advances in the same Update, so Reset takes only one Update.
                    IncrementState();
                    
                    break;
                }
            }
        } 
        else 
        {
            OnFinished();
        }
    }

    private void OnFinished()
    {
        // The guard makes the message appear once, although OnFinished runs on every later Update.
        if (_announcedFinish == false)
        {
            Debug.Log("Clan Test Finished");
            _announcedFinish = true;
        }
    }

    private void IncrementState()
    {
        // Recording the time here lets a following Waiting step measure from this change.
        _stateChangeTime = DateTime.Now;
        _testStateIndex += 1;
    }
}
