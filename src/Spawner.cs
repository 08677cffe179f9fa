/// <summary>
/// Spawns the units of its definition, in order across all groups at the spawn offsets: a
/// building every SpawnTime seconds, others when they die or where they drop them.
/// </summary>
public class Spawner : EntityPlugin< SpawnerDefinition >
{
	private FixedFloat _timeTillSpawn;

	public override void OnInit()
	{
		_timeTillSpawn = Definition.SpawnTime;
	}

	public void UpdateDeploy( FixedFloat elapsedTime )
	{
		if( !Definition.SpawnOnDeath && Definition.SpawnTime > FixedFloat.Zero )
		{
			_timeTillSpawn -= elapsedTime;
			if( _timeTillSpawn <= FixedFloat.Zero )
			{
				_timeTillSpawn += Definition.SpawnTime;
				SpawnAtLocation( _entity.Position2d );
			}
		}
	}

	public void SpawnOnDeath()
	{
		if( Definition.SpawnOnDeath )
		{
			SpawnAtLocation( _entity.Position2d );
		}
	}

	public void SpawnAtLocation( FixedVector2 location )
	{
		World world = Singleton<BattleManager>.Instance.CurrentGame.World;
		FixedFloat rotation = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetRotation( _entity.Side ) * FixedFloat.Deg2Rad;
		int offsetId = 0;
		for( int i = 0; i < Definition.SpawnCounts.Length; i++ )
		{
			for( int j = 0; j < Definition.SpawnCounts[i]; j++ )
			{
				FixedVector2 offset = offsetId < Definition.SpawnOffsets.Length ? Definition.SpawnOffsets[offsetId] : FixedVector2.Zero;
				if( Definition.SpawnDefinitions[i] != null )
				{
					world.DeployEntity( Definition.SpawnDefinitions[i], _entity.Side, _entity.Player, _entity.Level, location + world.GetRotatedOffset( _entity.Side, offset ), rotation, FixedFloat.Zero );
				}
				++offsetId;
			}
		}
	}
}
