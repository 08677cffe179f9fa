/// <summary>
/// Runs the entity's AI controller: nothing until the unit has deployed, then one update a step.
/// </summary>
public class AIAgent : EntityPlugin< AIAgentDefinition >
{
	private AIControllerBase _controller;
	private bool _deployed;
	private bool _killed;

	public override void OnInit()
	{
		_controller = AIControllerLibrary.CreateController( Definition.AIControllerType, _entity );
	}

	public void UpdateAgent( FixedFloat elapsedTime )
	{
		if( !_deployed )
		{
			if( _entity.Deploy != null && !_entity.Deploy.IsDeployed )
			{
				if( _entity.Model != null )
				{
					_entity.Model.AnimationState.SetDeploying( true );
				}
				return;
			}

			_deployed = true;
			if( _entity.Deploy != null )
			{
				_entity.Deploy.PlayDeploymentFinish();
			}
			_controller.OnDeployed();
		}

		_controller.Update( elapsedTime );
	}

	/// <summary>
	/// Runs the controller's death once, when the entity's health has run out.
	/// </summary>
	public void Kill()
	{
		if( !_killed )
		{
			_killed = true;
			_controller.OnKilled();
		}
	}

	/// <summary>
	/// The entity leaves the battle at the end of this step.
	/// </summary>
	public void MarkForDeath()
	{
		_entity.MarkedForDeath = true;
	}

	public void OnBattleEnded( int winningSide )
	{
		_controller.OnBattleEnded( winningSide );
	}
}
