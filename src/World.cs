using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The entities of a battle. Each step runs their AI, then takes out the dead: a killed unit runs
/// its death, leaves the battle at once and is shut down when its death animation ends.
/// </summary>
public class World
{
	private readonly List<Entity> _entities = new List<Entity>();
	private readonly List<Entity> _dying = new List<Entity>();

	public Entity SpawnEntity( EntityDefinition definition, int side, int player, int level, FixedVector3 position, FixedFloat rotation )
	{
		Entity entity = new Entity( definition, side, player, level, position, rotation );
		if( entity.ExclusionRegion != null )
		{
			entity.ExclusionRegion.UpdateRegion();
			entity.ExclusionRegion.EnableRegion( true );
		}
		_entities.Add( entity );
		return entity;
	}

	/// <summary>
	/// Spawns a unit that deploys: its deploy time starts after the delay.
	/// </summary>
	public Entity DeployEntity( EntityDefinition definition, int side, int player, int level, FixedVector2 position, FixedFloat rotation, FixedFloat delay )
	{
		Entity entity = SpawnEntity( definition, side, player, level, FixedVector3.FromVector2( position ), rotation );
		if( entity.Deploy != null )
		{
			entity.Deploy.SetDeploymentBase( GameSimulation.Instance.SimulationTime + delay.ToTimeSpan() );
		}
		Debug.Log( "Deploy " + entity + " at " + position );
		return entity;
	}

	/// <summary>
	/// The living entities of a side, in the order they were spawned.
	/// </summary>
	public List<Entity> GetEntities( int side )
	{
		return _entities.FindAll( entity => entity.Side == side && entity.IsAlive );
	}

	public List<Entity> GetEnemies( int side )
	{
		return GetEntities( ( side + 1 ) % 2 );
	}

	/// <summary>
	/// Offsets in the data are for side 0; side 1 stands opposite, so its offsets turn half a
	/// circle.
	/// </summary>
	public FixedVector2 GetRotatedOffset( int side, FixedVector2 offset )
	{
		return side == 0 ? offset : -offset;
	}

	public void Update( FixedFloat elapsedTime )
	{
		foreach( Entity entity in _entities.ToArray() )
		{
			if( entity.IsAlive && entity.AIAgent != null )
			{
				entity.AIAgent.UpdateAgent( elapsedTime );
			}
		}

		foreach( Entity entity in _entities.ToArray() )
		{
			if( !entity.IsAlive )
			{
				if( entity.Health != null && entity.Health.CurrentHealth <= FixedFloat.Zero )
				{
					Debug.Log( entity + " is destroyed" );
					if( entity.AIAgent != null )
					{
						entity.AIAgent.Kill();
					}
				}
				if( entity.ExclusionRegion != null )
				{
					entity.ExclusionRegion.EnableRegion( false );
				}
				_entities.Remove( entity );
				Singleton<ArenaLogicManager>.Instance.ArenaLogic.EntityDestroyed( entity );
				_dying.Add( entity );
			}
		}

		foreach( Entity entity in _entities.ToArray() )
		{
			if( entity.Model != null )
			{
				entity.Model.AnimationState.UpdateTime( elapsedTime );
			}
		}

		foreach( Entity entity in _dying.ToArray() )
		{
			if( entity.Model != null && entity.Model.AnimationState.IsPlayingDeath() )
			{
				entity.Model.AnimationState.UpdateTime( elapsedTime );
			}
			else
			{
				_dying.Remove( entity );
				entity.Shutdown();
			}
		}
	}

	public void OnBattleEnded( int winningSide )
	{
		foreach( Entity entity in _entities )
		{
			if( entity.AIAgent != null )
			{
				entity.AIAgent.OnBattleEnded( winningSide );
			}
		}
	}

	/// <summary>
	/// Shuts every entity down, so nothing of this battle is left registered anywhere.
	/// </summary>
	public void Shutdown()
	{
		foreach( Entity entity in _entities.ToArray() )
		{
			entity.Shutdown();
		}
		foreach( Entity entity in _dying.ToArray() )
		{
			entity.Shutdown();
		}
		_entities.Clear();
		_dying.Clear();
	}
}
