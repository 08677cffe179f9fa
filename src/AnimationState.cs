/*
 * Keeps one battlefield entity's visual state in step with its gameplay state, by driving a Unity
 * Animator, a ParticleStateController and a MaterialStateAnimationController from a single set of
 * cached flags. Each public setter first forwards the call to an optional AttachedState, then acts
 * only when the value actually changes. The animator is stepped by hand: its speed stays at zero
 * and it advances only inside UpdateTime. Whenever a new animator is assigned, a state is
 * attached, or a camo-hidden model is shown again, Reapply pushes every cached flag back out.
 * Parameter hashes are static and shared by every instance.
 */
using UnityEngine;
using SmartLocalization;

using System;

/// <summary>
/// Every write to the animator checks three things first: that an animator is present, that the
/// model is visible, and that the controller declares the parameter. This lets one class drive
/// controllers that expose different subsets of parameters.
/// </summary>
public class AnimationState
{
	/// <summary>
	/// Each member's name is hashed and used as the animator parameter name, and each member's
	/// integer value indexes the hash and flag arrays, so renaming a member changes which animator
	/// parameter it drives.
	/// </summary>
	private enum AnimationParameter
	{
		Fire,                  // Continuous ranged weapon fire
		Moving,                // Moving (during a rally)
		Dead,                  // Dead / destroyed 
		DeathVariation,        // Designates the variation of the death animation to play
		Win,                   // Displays the win animation
		Loss,                  // Displays the loss animation
		Aiming,                // Prepare to fire (In defensive weapons, use this for rotating towards a target)
		Deployed,              // Item is deployed on the battlefield
		Targeted,              // Is being targeted (during a rally)
		Deploying,             // Is deploying
		Targetable,            // Can be targeted (during a rally)
		Hit,                   // Was hit in battle
		Camo,                  // Entity is in Camo mode
		Rage,                  // Entity is in Rage mode
		Jumping,               // Entity is doing a jump animation
		DeployingTime,         // Set progress of the deploying animation (0 - 1) Note this is only used on certain animation controllers
		JumpTime,              // Set progress of the jumping animation (0 - 1) Note this is only used on certain animation controllers
		TutorialHighlight,     // Entity is highlighted for tutorial
		WaitingToExplode,      // Destroyed, but waiting to explode
		ExplodeTime,           // Set progress of the exploding animation (0 - 1) Note this is only used on certain animation controllers
		SecondaryFire,         // Ranged general attack, similar to the Fire trigger but a separate trigger
		RotationTime,          // Set progress of the rotation animation, to be used with Aiming (0 - 1) Note this is only used on certain animation controllers
		Shielded,              // Can be targeted, but is functionally invulnerable

		/// <summary>
		/// Used as an array length. Members added above it grow the arrays automatically. Its own
		/// name is hashed too, but no code reads that hash.
		/// </summary>
		Count
	}
	
	/// <summary>
	/// Optional. Every use of it is null-checked.
	/// </summary>
	public ParticleStateController  ParticleStateController;
	
	//----------------
	// Private
	//----------------
	
	private bool	_shielded = false;
	/// <summary>
	/// These fields cache the last requested value of each flag. Setters use them to skip unchanged
	/// values, and Reapply uses them to push everything again to a new or re-shown animator.
	/// </summary>
	private bool	_dead = false;
	private bool	_moving = false;
	private bool	_aiming = false;
	private bool	_deployed = false;
	private bool	_targeted = false;
	private bool	_targetable = false;
	private bool	_deploying = false;
	private bool	_rage = false;
	private bool	_jumping = false;
	private bool	_tutorialHighlight = false;
	private bool	_waitingToExplode = false;
	private bool	_camo = false;
	/// <summary>
	/// True only when the current animator has a Death01 or Death02 state on some layer.
	/// IsPlayingDeath checks the animator's layers only in that case.
	/// </summary>
	private bool	_hasDeathAnim = false;
	
	/// <summary>
	/// False only while SetCamo hides an opposing entity's model. While it is false, every animator
	/// write is skipped.
	/// </summary>
	private bool    _camoModelVisable = true;
	
	/// <summary>
	/// Per-parameter flags, indexed by AnimationParameter. They are refreshed from the current
	/// animator each time one is assigned.
	/// </summary>
	private bool[]	_hasAnimatorValue = new bool[(int)AnimationParameter.Count];
	private float	_animationSpeed = 1.0f;
	
	// No need to dynamically create these, give them a standard fixed naming convention
	private static int death1State = Animator.StringToHash("Base Layer.Death01");
	private static int death2State = Animator.StringToHash("Base Layer.Death02");
	
	/// <summary>
	/// Built lazily by SetupStateHashes. The Animator and Instance setters call it first, so it
	/// exists before any parameter write.
	/// </summary>
	private static int[]	_animatorParameterHashes = null;
	
	private Animator		_animator = null;
	private GameObject		_instance = null;
	private Entity			_entity = null;
    /// <summary>
    /// Allocated only when at least one layer has a death state, so it stays null whenever
    /// _hasDeathAnim is false.
    /// </summary>
    private bool[]          _layerHasDeathAnim = null;
	
	// Explosion "ring" animator stuff
	private Animator		_explosionRingAnimator = null;
	
	/// <summary>
	/// Setting this copies every cached flag into the attached state and reapplies them, so it
	/// starts out matching this one. From then on, each setter forwards its call, so both stay in
	/// step. _hasDeathAnim is not copied, because it depends on each state's own animator.
	/// </summary>
	public AnimationState AttachedState
	{
		get { return _attachedState; }
		
		set 
		{
			_attachedState = value;
		
			if(_attachedState != null)
			{
				_attachedState._shielded = _shielded;
				_attachedState._dead = _dead;
				_attachedState._moving = _moving;
				_attachedState._aiming = _aiming;
				_attachedState._deployed = _deployed;
				_attachedState._targeted = _targeted;
				_attachedState._targetable = _targetable;
				_attachedState._deploying = _deploying;
				_attachedState._rage = _rage;
				_attachedState._jumping = _jumping;
				_attachedState._tutorialHighlight = _tutorialHighlight;
				_attachedState._waitingToExplode = _waitingToExplode;
				_attachedState._camo = _camo;
				
				_attachedState._camoModelVisable = _camoModelVisable;
			
				// Without this, the attached animator would keep its old parameters until each
				// flag happened to change.
				_attachedState.Reapply();
			}
		}
    }
    private AnimationState _attachedState;


    private MaterialStateAnimationController _materialStateController = null;


    /// <summary>
    /// Safe to call repeatedly. Only the first call builds the array.
    /// </summary>
    public static void		SetupStateHashes()
	{
		if(_animatorParameterHashes == null)
		{
			string[] parameterNames = Enum.GetNames(typeof(AnimationParameter));
			_animatorParameterHashes = new int[parameterNames.Length];
			
			for(int i = 0; i < parameterNames.Length; ++i)
			{
				_animatorParameterHashes[i] = Animator.StringToHash(parameterNames[i]);
			}
		}
	}
	
	/// <summary>
	/// Triggers are not cached, so a Fire issued while the model is hidden by camo never reaches
	/// the animator.
	/// </summary>
	public void		Fire(bool resetParticleSystem = true)
	{
		if(_attachedState != null)
			_attachedState.Fire(resetParticleSystem);
		
		SetAnimatorTrigger(AnimationParameter.Fire);
		
		if(ParticleStateController != null)
			ParticleStateController.TriggerFire(resetParticleSystem);
	}
	
	/// <summary>
	/// Affects only the attached state and the particles, because Fire is a trigger and there is no
	/// animator parameter to clear.
	/// </summary>
	public void		StopFiring()
	{
		if(_attachedState != null)
			_attachedState.StopFiring();
		
		if(ParticleStateController != null)
			ParticleStateController.StopFiring();
	}

    public void     SecondaryFire()
    {
        if (_attachedState != null)
            _attachedState.SecondaryFire();

        SetAnimatorTrigger(AnimationParameter.SecondaryFire);

        if (ParticleStateController != null)
            ParticleStateController.TriggerSecondaryFire();
    }

    public void		SetRage(bool rage)
	{
		if(_attachedState != null)
			_attachedState.SetRage(rage);
		
		// The same change-only guard appears in every bool setter. Repeating a value costs nothing
		// and does not re-fire particles or material changes.
		if(rage != _rage)
		{
            SetAnimatorBool(AnimationParameter.Rage, rage);
            _rage = rage;
        }
	}
	
	public void		SetMoving(bool moving)
	{
		if(_attachedState != null)
			_attachedState.SetMoving(moving);

		if(moving != _moving)
        {
            _moving = moving;

            SetAnimatorBool(AnimationParameter.Moving, _moving);

            // Moving particles start and stop only on a real change of _moving, because of the
            // guard above.
            if(ParticleStateController != null)
            {
                if(_moving)
                    ParticleStateController.TriggerMoving();
                else
                    ParticleStateController.StopMoving();
            }
        }
	}
	
	public void		SetJumping(bool jumping)
	{
        if(_attachedState != null)
            _attachedState.SetJumping(jumping);

		if(jumping != _jumping)
		{
			_jumping = jumping;
			SetAnimatorBool(AnimationParameter.Jumping, _jumping);
		}
	}

	/// <summary>
	/// Reads the value back from the animator rather than from _jumping. It therefore returns false
	/// whenever there is no animator, the model is hidden, or the controller lacks a Jumping
	/// parameter, even if jumping was requested.
	/// </summary>
	public bool		GetJumping()
    {
        bool jumping = false;

        if (Animator != null && _camoModelVisable && _hasAnimatorValue[(int)AnimationParameter.Jumping])
        {
            jumping = Animator.GetBool(_animatorParameterHashes[(int)AnimationParameter.Jumping]);
        }

        return jumping;
    }
	
	public void		SetShielded(bool shielded)
	{
		if(_attachedState != null)
			_attachedState.SetShielded(shielded);
		
		if(shielded != _shielded)
        {
            _shielded = shielded;

            // This extra check skips SetAnimatorBool entirely when no animator is assigned.
            // Shielded has no material mapping anyway, and the value is still cached for Reapply.
            if (Animator != null)
            {
                SetAnimatorBool(AnimationParameter.Shielded, _shielded);
            }
        }
	}
	
	public void		SetDead(bool dead)
	{
		if(_attachedState != null)
			_attachedState.SetDead(dead);

		if(dead != _dead)
		{
            _dead = dead;

            if (Animator != null)
			{
                // Random.Range with integer bounds excludes the upper bound, so the variation is 0
                // or 1. It is set before Dead so the chosen variation is already in place when the
                // Dead bool changes.
                if (_dead)
                    SetAnimatorInt(AnimationParameter.DeathVariation, UnityEngine.Random.Range(0, 2));
            }

            SetAnimatorBool(AnimationParameter.Dead, _dead);

            if (ParticleStateController != null && _dead)
            {
                ParticleStateController.TriggerDeath();
                ParticleStateController.StopFiring();
            }
        }
	}
	
	public void		TriggerWinLossAnimation(bool win)
	{
		if(_attachedState != null)
				_attachedState.TriggerWinLossAnimation(win);
		
		if(win)
			SetAnimatorTrigger(AnimationParameter.Win);
		else SetAnimatorTrigger(AnimationParameter.Loss);
	}

    public void		SetAiming(bool aiming)
	{
		if(_attachedState != null)
			_attachedState.SetAiming(aiming);

		if(aiming != _aiming)
		{
			_aiming = aiming;
			SetAnimatorBool(AnimationParameter.Aiming, _aiming);
		}
	}
	
	/// <summary>
	/// Returns true while any part of the death presentation is still running: the attached state,
	/// the material animation, any active particles, or an animator death clip. Callers can keep
	/// polling it until it returns false.
	/// </summary>
	public bool IsPlayingDeath()
	{
        if (_attachedState != null && _attachedState.IsPlayingDeath())
            return true;

        if (_materialStateController != null && _materialStateController.IsPlayingDeath())
            return true;

        if (ParticleStateController != null && ParticleStateController.IsAnyActive())
            return true;

        if (Animator != null && _hasDeathAnim)
        {
            // If Dead never reached the animator, for example while camo hid the model, set it now
            // and report one more playing frame so the death clip can start.
            if (!Animator.GetBool(_animatorParameterHashes[(int)AnimationParameter.Dead]))
            {
                Animator.SetBool(_animatorParameterHashes[(int)AnimationParameter.Dead], true);
                return true;
            }

            // A death layer that is not yet in Death01 or Death02 counts as still playing, because
            // it is probably transitioning. Example: a layer in Death01 at normalizedTime 0.6
            // returns true. The same layer at 1.0 lets the loop move on, and when no layer is
            // still playing, the method falls through to false.
            for (int layer = 0; layer < Animator.layerCount; ++layer)
            {
                if (_layerHasDeathAnim[layer])
                {
                    string layerName = Animator.GetLayerName(layer);
                    AnimatorStateInfo currentState = Animator.GetCurrentAnimatorStateInfo(layer);
                    if (currentState.IsName(layerName + ".Death01") || currentState.IsName(layerName + ".Death02"))
                    {
                        if (Animator.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1.0f)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
		
		return false;
	}
	
	public void		SetDeployed(bool deployed)
	{
		if(_attachedState != null)
			_attachedState.SetDeployed(deployed);

		if(deployed != _deployed)
		{
			_deployed = deployed;
			SetAnimatorBool(AnimationParameter.Deployed, _deployed);
		}
	}
	
	public void		SetTargeted(bool targeted)
	{
		if(_attachedState != null)
			_attachedState.SetTargeted(targeted);

		if(targeted != _targeted)
		{
			_targeted = targeted;
			SetAnimatorBool(AnimationParameter.Targeted, _targeted);
		}
	}
	
	public void		SetTutorialHighlight(bool highlighted)
	{
		if(_attachedState != null)
			_attachedState.SetTutorialHighlight(highlighted);

		if(highlighted != _tutorialHighlight)
		{
			_tutorialHighlight = highlighted;
			SetAnimatorBool(AnimationParameter.TutorialHighlight, _tutorialHighlight);
		}
	}
	
	public void		SetWaitingToExplode(bool waitingToExplode)
	{
		if(_attachedState != null)
			_attachedState.SetWaitingToExplode(waitingToExplode);

		if(waitingToExplode != _waitingToExplode)
		{
			_waitingToExplode = waitingToExplode;
			SetAnimatorBool(AnimationParameter.WaitingToExplode, _waitingToExplode);
			
			// The ring animator gets the same WaitingToExplode bool only when it has the parameter
			// and state that CanUseExplosionRingAnimator checks for.
			if(CanUseExplosionRingAnimator)
			{
				_explosionRingAnimator.SetBool(_animatorParameterHashes[(int)AnimationParameter.WaitingToExplode], _waitingToExplode);
			}
		}
	}
	
	/// <summary>
	/// Passing null turns off the ring updates in SetWaitingToExplode and UpdateTime.
	/// </summary>
	public void		SetExplosionRing(Animator ringAnimator)
	{
		_explosionRingAnimator = ringAnimator;
	}
	
	public void		Hit()
	{
		if(_attachedState != null)
			_attachedState.Hit();
		
		SetAnimatorTrigger(AnimationParameter.Hit);
	}

	public void		SetTargetable(bool targetable)
	{
		if(_attachedState != null)
			_attachedState.SetTargetable(targetable);

		if(_targetable != targetable)
		{
			_targetable = targetable;
			SetAnimatorBool(AnimationParameter.Targetable, _targetable);
		}
	}
	
	public void		SetDeploying(bool deploying)
	{
		if(_attachedState != null)
			_attachedState.SetDeploying(deploying);

		if(_deploying != deploying)
		{
			_deploying = deploying;
			SetAnimatorBool(AnimationParameter.Deploying, _deploying);
		}
	}
	
	/// <summary>
	/// The side argument is compared with the local player's side from the current battle. Only an
	/// opposing entity outside a replay has its model hidden while camo is on.
	/// </summary>
	public void		SetCamo(bool camo, int side)
	{
		if(_attachedState != null)
			_attachedState.SetCamo(camo, side);

		if(camo != _camo)
		{
			_camo = camo;
			SetAnimatorBool(AnimationParameter.Camo, _camo);
			
			if(Instance != null)
			{
				// Assumes a current game exists whenever an instance is set and the camo flag
				// changes.
				BattleRoom battleRoom = BattleManager.Instance.CurrentGame;

				// Show the model if it is not an opponent card in camo, or if it is a replay
				if (battleRoom.LocalPlayerSide != side && battleRoom.Replay == false)
				{
					// While this is false, the animator receives no writes, so bools changed
					// during camo are missed until Reapply pushes them.
					_camoModelVisable = !_camo;
					
					Instance.SetActive(!_camo);
					
					if(_camoModelVisable)
						Reapply();
				}
				else
				{
					// Own-side entities, and all entities in replays, always stay visible.
					_camoModelVisable = true;
					Instance.SetActive(true);
				}
			}
		}
	}
    
    /// <summary>
    /// Assigning a controller resets it, so it starts from no flags set rather than from the cached
    /// flags here. Those only reach it through later setter calls or Reapply.
    /// </summary>
    public MaterialStateAnimationController MaterialController
    {
        get { return _materialStateController; }
        set
        {
            _materialStateController = value;

            if (_materialStateController != null)
                _materialStateController.Reset();
        }
    }

    /// <summary>
    /// Assigning an animator rebinds it, freezes it at speed zero so it advances only in
    /// UpdateTime, finds which layers have death states, refreshes the per-parameter flags, and
    /// then reapplies all cached flags.
    /// </summary>
    public Animator Animator
    {
        get { return _animator; }
        set
        {
            _animator = value;
            // A new animator's death layers are looked up afresh.
            _hasDeathAnim = false;
            _layerHasDeathAnim = null;

            if (_animatorParameterHashes == null)
            {
                SetupStateHashes();
            }

            if (_animator != null)
            {
                _animator.Rebind();
                _animator.speed = 0;

                for(int layer = 0; layer < Animator.layerCount; ++layer)
				{
					string layerName = Animator.GetLayerName(layer);
	                // States are looked up by full path, for example a layer named Base Layer is
	                // checked for Base Layer.Death01.
	                if (_animator.HasState(layer, Animator.StringToHash(layerName + ".Death01")) ||
	                    _animator.HasState(layer, Animator.StringToHash(layerName + ".Death02")))
	                {
	                    if (_layerHasDeathAnim == null)
	                    {
	                        _layerHasDeathAnim = new bool[Animator.layerCount];
	                    }

	                    _layerHasDeathAnim[layer] = true;
	                    _hasDeathAnim = true;
	                }
				}

                // Fills _hasAnimatorValue for the shared hash array, which the write guards in
                // this class consult.
                _animator.GetParameters(_animatorParameterHashes, _hasAnimatorValue);

                // Must come after the parameter flags are filled. Otherwise Reapply's writes would
                // be gated by the previous animator's flags.
                Reapply();
            }
        }
    }
    
	/// <summary>
	/// Also ensures the hashes exist, because Reapply and SetCamo can run once an instance is set.
	/// </summary>
	public GameObject		Instance
	{
		get { return _instance; }
		set
		{
			if(_animatorParameterHashes == null)
			{
				SetupStateHashes();
			}
			_instance = value;
		}
	}
	
	public Entity	Entity
	{
		get{ return _entity; }
		set { _entity = value; }
	}

    /// <summary>
    /// Drives every time-based part of the entity's visuals from the caller's clock. Progress
    /// parameters are written first, and then the animator advances by elapsedTime.
    /// </summary>
    public void		UpdateTime(float elapsedTime)
    {
        if (_animator != null)
        {
            // Deploy progress counts up as time left counts down. Example: TimeLeftScale 0.25
            // gives 0.75 before it passes through GUIHelper.ClampNormalisedAnimation.
            if(_deploying && _camoModelVisable && _hasAnimatorValue[(int)AnimationParameter.DeployingTime])
                _animator.SetFloat(_animatorParameterHashes[(int)AnimationParameter.DeployingTime], GUIHelper.ClampNormalisedAnimation(1.0f - (float)_entity.Deploy.TimeLeftScale));
            
            if (_jumping && _camoModelVisable && _hasAnimatorValue[(int)AnimationParameter.JumpTime])
            {
                Debug.Log("ANIMATION : movement time " + _entity.Movement.JumpTime + " // clamped : " + GUIHelper.ClampNormalisedAnimation(_entity.Movement.JumpTime));
                _animator.SetFloat(_animatorParameterHashes[(int)AnimationParameter.JumpTime], GUIHelper.ClampNormalisedAnimation(_entity.Movement.JumpTime));
            }
            
            // Unlike deploy and jump, this has no visibility check, because only the
            // _hasAnimatorValue guard applies here.
            if(_waitingToExplode && _hasAnimatorValue[(int)AnimationParameter.ExplodeTime])
            {
                _animator.SetFloat(_animatorParameterHashes[(int)AnimationParameter.ExplodeTime], GUIHelper.ClampNormalisedAnimation(1.0f - (float)_entity.DeathDamage.ExplosionTimeScale));
            
                if(CanUseExplosionRingAnimator)
                {
                    _explosionRingAnimator.SetFloat(_animatorParameterHashes[(int)AnimationParameter.ExplodeTime], GUIHelper.ClampNormalisedAnimation(1.0f - (float)_entity.DeathDamage.ExplosionTimeScale));
                    // The ring animator is stepped the same way as the main one: it runs at full
                    // speed for exactly one manual update, then is frozen again.
                    _explosionRingAnimator.speed = 1.0f;
                    _explosionRingAnimator.Update(elapsedTime);
                    _explosionRingAnimator.speed = 0;
                }
            }
            
            // AnimatorSpeed scales only this manual step. At 2.0, an elapsedTime of 0.1 advances
            // the clips by 0.2 seconds.
            _animator.speed = _animationSpeed;
            _animator.Update(elapsedTime);
            _animator.speed = 0;
        }

        if (_materialStateController != null)
        {
            _materialStateController.UpdateAnimation(elapsedTime);
        }
    }
	
	/// <summary>
	/// The material controller is told about hits even while the animator is skipped.
	/// </summary>
	void		SetAnimatorTrigger(AnimationParameter param)
	{
		if(Animator != null && _camoModelVisable && _hasAnimatorValue[(int)param])
			Animator.SetTrigger(_animatorParameterHashes[(int)param]);

        if(_materialStateController != null)
        {
            switch(param)
            {
                case AnimationParameter.Hit: _materialStateController.Hit = true; break;
            }
        }
	}
	
	/// <summary>
	/// Only the parameters listed in the switch have a material counterpart. Deploying maps to
	/// Placing. Moving, Aiming, Jumping, Deployed, Targetable and Shielded affect only the
	/// animator.
	/// </summary>
	void		SetAnimatorBool(AnimationParameter param, bool value)
	{
		if(Animator != null && _camoModelVisable && _hasAnimatorValue[(int)param])
			Animator.SetBool(_animatorParameterHashes[(int)param], value);

        if(_materialStateController != null)
        {
            switch(param)
            {
                case AnimationParameter.Dead: _materialStateController.Dead = value; break;
                case AnimationParameter.Targeted: _materialStateController.Targeted = value; break;
                case AnimationParameter.TutorialHighlight: _materialStateController.TutorialHighlighted = value; break;
                case AnimationParameter.WaitingToExplode: _materialStateController.WaitingToExplode = value; break;
                case AnimationParameter.Deploying: _materialStateController.Placing = value; break;
                case AnimationParameter.Camo: _materialStateController.Camo = value; break;
                case AnimationParameter.Rage: _materialStateController.Rage = value; break;
            }
        }
	}
	
	/// <summary>
	/// Integer parameters have no material mapping.
	/// </summary>
	void		SetAnimatorInt(AnimationParameter param, int value)
	{
		if (Animator != null && _camoModelVisable && _hasAnimatorValue[(int)param])
			Animator.SetInteger(_animatorParameterHashes[(int)param], value);
	}
	
	/// <summary>
	/// Pushes every cached flag again. It is used after an animator change, after attaching a
	/// state, and when a camo-hidden model is shown again.
	/// </summary>
	private void	Reapply()
	{
		SetAnimatorBool(AnimationParameter.Rage, _rage);
		SetAnimatorBool(AnimationParameter.Moving, _moving);
		SetAnimatorBool(AnimationParameter.Aiming, _aiming);
		SetAnimatorBool(AnimationParameter.Deployed, _deployed);
		SetAnimatorBool(AnimationParameter.Targeted, _targeted);
		SetAnimatorBool(AnimationParameter.Targetable, _targetable);
		SetAnimatorBool(AnimationParameter.Deploying, _deploying);
		SetAnimatorBool(AnimationParameter.Camo, _camo);
		
		SetAnimatorBool(AnimationParameter.Jumping, _jumping);
		
		SetAnimatorBool(AnimationParameter.TutorialHighlight, _tutorialHighlight);
		SetAnimatorBool(AnimationParameter.WaitingToExplode, _waitingToExplode );
		
		// Visibility is restored before the death and shield writes.
		if(Instance != null)
			Instance.SetActive(_camoModelVisable);
		
		// A new random variation is picked each time this runs while dead.
		if(_dead)
            SetAnimatorInt(AnimationParameter.DeathVariation, UnityEngine.Random.Range(0, 2));
		
		SetAnimatorBool(AnimationParameter.Dead, _dead);
		
		SetAnimatorBool(AnimationParameter.Shielded, _shielded);

        if (ParticleStateController != null)
        {
            if (_moving)
                ParticleStateController.TriggerMoving();
            else
                ParticleStateController.StopMoving();

            if (_dead)
            {
                ParticleStateController.TriggerDeath();
                ParticleStateController.StopFiring();
            }
        }
    }
	
	/// <summary>
	/// A ring animator is usable only when it has an ExplodeTime parameter and a state named
	/// WaitingToExplode on layer 0.
	/// </summary>
	private bool 	CanUseExplosionRingAnimator
	{
		get
		{
            	bool canUse = false;
			if ( _explosionRingAnimator != null )
				canUse = AnimatorExtensions.HasParameter(_explosionRingAnimator, _animatorParameterHashes[(int)AnimationParameter.ExplodeTime]) &&
					_explosionRingAnimator.HasState(0, Animator.StringToHash("WaitingToExplode"));
			
			return canUse;
		}
	}
    
    /// <summary>
    /// Stored here and applied only while UpdateTime steps the animator.
    /// </summary>
    public float    AnimatorSpeed
    {
        get { return _animationSpeed; }
        set { _animationSpeed = value; }
    }
}
