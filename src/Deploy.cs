/*
 * Tracks when an entity finishes deploying and when it becomes targetable, both as absolute times
 * compared against GameSimulation.Instance.SimulationTime. SetDeploymentBase or
 * CopyDeploymentTimes has to set those times first; until then the properties compare against
 * default times. The static DeployTimeOverload is shared by every instance and, when non-zero,
 * replaces the definition's deploy time. The deployment-finish sound can likewise be swapped for a
 * per-instance overload.
 */
using System;

public class Deploy : EntityPlugin< DeployDefinition >
{
    /// <summary>
    /// Read only when SetDeploymentBase runs, so changing it does not affect deployments already
    /// started.
    /// </summary>
    public static FixedFloat DeployTimeOverload = FixedFloat.Zero;

    private DateTime _targetableTime;
    private DateTime _deploymentTime;
    private FixedFloat _currentDeployTime;
    private SoundDefinition _deploymentFinishOverload;

    public bool IsDeployVisible = true;

    public Deploy()
    {
    }

    public bool IsDeployed
    {
        get
        {
            return _deploymentTime <= GameSimulation.Instance.SimulationTime;
        }
    }

    public bool IsTargetable
    {
        get
        {
            return _targetableTime <= GameSimulation.Instance.SimulationTime;
        }
    }

    public FixedFloat TimeLeftScale
    {
        get
        {
            if( _deploymentTime <= GameSimulation.Instance.SimulationTime )
            {
                return FixedFloat.Zero;
            }
            // Fraction of the deploy time still to go. With a 4 second deploy and 1 second
            // elapsed, this gives 3 / 4 = 0.75; it is zero once deployed.
            return FixedFloat.FromTimeSpan( _deploymentTime - GameSimulation.Instance.SimulationTime ) / _currentDeployTime;
        }
    }

    public void PlayDeploymentFinish()
    {
        // The per-instance overload wins over the definition's sound. If neither is set, nothing
        // plays.
        if( _deploymentFinishOverload != null  )
        {
            _deploymentFinishOverload.PlayFromBattle( 1.0f );
        }
        else if( Definition.DeploymentFinishSound != null )
        {
            Definition.DeploymentFinishSound.PlayFromBattle( 1.0f );
        }
    }

    public void SetDeploymentFinishOverload( SoundDefinition sound )
    {
        _deploymentFinishOverload = sound;
    }

    public void SetDeploymentBase( DateTime deploymentRequestTime )
    {
        if( DeployTimeOverload != FixedFloat.Zero )
        {
            _deploymentTime = deploymentRequestTime.Add( DeployTimeOverload.ToTimeSpan() );
            _currentDeployTime = DeployTimeOverload;
        }
        else
        {
            _deploymentTime = deploymentRequestTime.Add( Definition.DeployTime.ToTimeSpan() );
            _currentDeployTime = Definition.DeployTime;
        }

        // Targetable after the minimum deployment time but never later than full deployment. With
        // a 1 second minimum and a 0.5 second deploy, both happen at 0.5 seconds.
        _targetableTime = deploymentRequestTime.Add( BattleState.MinimumDeploymentTime.ToTimeSpan() );
        if( _deploymentTime < _targetableTime )
        {
            _targetableTime = _deploymentTime;
        }
    }

    /// <summary>
    /// Copies only the three timing fields; the finish-sound overload stays as it was.
    /// </summary>
    public void CopyDeploymentTimes( Deploy deployment )
    {
        _deploymentTime = deployment._deploymentTime;
        _targetableTime = deployment._targetableTime;
        _currentDeployTime = deployment._currentDeployTime;
    }
}
