/*
 * Shows an entity's material state by sampling one AnimationClip per state onto AnimationRoot,
 * with time advanced by whoever calls UpdateAnimation. Flags are set from outside, and GetState
 * resolves them by fixed priority into one MaterialState. Switching states restarts the clip time,
 * and damage states hold for a minimum time before being re-evaluated. Reset clears all flags and
 * immediately samples the resulting state.
 */
using UnityEngine;

public class MaterialStateAnimationController : MonoBehaviour
{
    public enum MaterialState
    {
        Placement, 
        Camo,
        CamoRage,
        Rage,
        RageDamaged,
        Damaged,
        Normal,
        WaitingToExplode,
        Death,
        Targeted,
        TutorialHighlight,
        None
    }

    private bool _placing = false;
    private bool _hit = false;
    private bool _dead = false;
    private bool _waitingToExplode = false;
    private bool _tutorialHighlighted = false;
    private bool _targeted = false;
    private bool _camo = false;
    private bool _rage = false;

    public GameObject AnimationRoot;
    /// <summary>
    /// Indexed by MaterialState's integer value. A state whose index is past the array's end is not
    /// sampled, and AnimationLength returns 0 for it.
    /// </summary>
    public AnimationClip[] StateAnimations;

    private MaterialState _currentState = MaterialState.None;
    private float _animationTime = 0;


    /// <summary>
    /// True while dead until the Death clip has played its full length. With no Death clip, it is
    /// true only until the state switches to Death.
    /// </summary>
    public bool IsPlayingDeath()
    {
        bool playing = false;
        if (Dead)
        {
            playing = _currentState != MaterialState.Death ||
                    _animationTime < AnimationLength(MaterialState.Death);
        }

        return playing;
    }

    public void Reset()
    {
        _currentState = MaterialState.None;
        _animationTime = 0;

        _placing = false;
        _hit = false;
        _dead = false;
        _waitingToExplode = false;
        _tutorialHighlighted = false;
        _targeted = false;
        _camo = false;
        _rage = false;

        // With the time at zero and the state at None, this switches straight to Normal and
        // samples it at time 0.
        UpdateAnimation(0);
    }

    public MaterialState CurrentState
    {
        get { return _currentState; }
    }

    /// <summary>
    /// Flags are checked in priority order, so Placing beats Dead, which beats everything else. Hit
    /// shows only when no higher state applies.
    /// </summary>
    private MaterialState GetState()
    {
        if (Placing)
            return MaterialState.Placement;

        if (Dead)
            return MaterialState.Death;

        if (WaitingToExplode)
            return MaterialState.WaitingToExplode;

        if (TutorialHighlighted)
            return MaterialState.TutorialHighlight;

        if (Targeted)
            return MaterialState.Targeted;

        if (Camo)
        {
            if (Rage)
                return MaterialState.CamoRage;

            return MaterialState.Camo;
        }

        if (Rage)
        {
            if (Hit)
                return MaterialState.RageDamaged;

            return MaterialState.Rage;
        }

        if (Hit)
            return MaterialState.Damaged;

        return MaterialState.Normal;
    }

    /// <summary>
    /// Damage flashes hold at least 0.3 seconds. Every other state may change on the next update.
    /// </summary>
    private float GetStateMinTime(MaterialState state)
    {
        switch (state)
        {
            case MaterialState.Damaged:
            case MaterialState.RageDamaged:
                return 0.3f;
            default:
                return 0;
        }
    }

    private void UpdateState()
    {
        // Example: a hit at time 0 gives Damaged. If Hit is set again before 0.3 seconds, then at
        // 0.3 the same state restarts from time 0. Otherwise the state drops to Normal.
        if (GetStateMinTime(_currentState) <= _animationTime)
        {
            MaterialState newState = GetState();

            if (_currentState != newState)
            {
                // Hit is consumed on each transition, so a single hit shows only one flash.
                _hit = false;
                _currentState = newState;
                _animationTime = 0;
            }
            else if (_currentState == MaterialState.Damaged || _currentState == MaterialState.RageDamaged)
            {
                _hit = false;
                _animationTime = 0;
            }
        }
    }

    public void UpdateAnimation(float elapsedTime)
    {
        // Time accumulates before the state check, so the minimum hold is measured including this
        // frame.
        _animationTime += elapsedTime;
        UpdateState();

        if (AnimationRoot != null && StateAnimations != null && StateAnimations.Length > (int)_currentState)
        {
            StateAnimations[(int)_currentState].SampleAnimation(AnimationRoot, _animationTime);
        }
    }

    private float AnimationLength(MaterialState state)
    {
        float length = 0;
        if (StateAnimations != null && StateAnimations.Length > (int)state)
        {
            length = StateAnimations[(int)state].length;
        }
        return length;
    }

    public bool Placing
    {
        get { return _placing; }
        set { _placing = value; }
    }

    public bool Hit
    {
        get { return _hit; }
        set { _hit = value; }
    }

    public bool Dead
    {
        get { return _dead; }
        set { _dead = value; }
    }

    public bool WaitingToExplode
    {
        get { return _waitingToExplode; }
        set { _waitingToExplode = value; }
    }

    public bool TutorialHighlighted
    {
        get { return _tutorialHighlighted; }
        set { _tutorialHighlighted = value; }
    }

    public bool Targeted
    {
        get { return _targeted; }
        set { _targeted = value; }
    }

    public bool Camo
    {
        get { return _camo; }
        set { _camo = value; }
    }

    public bool Rage
    {
        get { return _rage; }
        set { _rage = value; }
    }
}
