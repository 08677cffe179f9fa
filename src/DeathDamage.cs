/// <summary>
/// Spawns the death impact where the unit dies, one entity per impact offset.
/// </summary>
public class DeathDamage : EntityPlugin< DeathDamageDefinition >
{
	private System.DateTime _explosionTime;
	private FixedFloat _delay;

	public void SpawnOnDeath()
	{
		EntityDefinition impact = Definition.DeathDamageEntityDefinition;
		World world = Singleton<BattleManager>.Instance.CurrentGame.World;
		int count = System.Math.Max( impact.DeployDefinition.DeployCount, 1 );
		for( int i = 0; i < count; i++ )
		{
			FixedVector2 offset = i < impact.DeployDefinition.DeployOffsets.Length ? impact.DeployDefinition.DeployOffsets[i] : FixedVector2.Zero;
			FixedVector2 position = _entity.Position2d + world.GetRotatedOffset( _entity.Side, offset );
			world.DeployEntity( impact, _entity.Side, _entity.Player, _entity.Level, position, _entity.Rotation, FixedFloat.Zero );
		}
		_delay = impact.ShooterDefinition.ProjectileSpawnDelay;
		_explosionTime = GameSimulation.Instance.SimulationTime + _delay.ToTimeSpan();
	}

	/// <summary>
	/// The part of the wait before the explosion still left, from 1 down to 0.
	/// </summary>
	public FixedFloat ExplosionTimeScale
	{
		get
		{
			if( _delay <= FixedFloat.Zero || _explosionTime <= GameSimulation.Instance.SimulationTime )
			{
				return FixedFloat.Zero;
			}
			return FixedFloat.FromTimeSpan( _explosionTime - GameSimulation.Instance.SimulationTime ) / _delay;
		}
	}
}
