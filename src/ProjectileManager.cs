using System.Collections.Generic;

/// <summary>
/// Projectiles by handle. A projectile only shows a shot in flight: the damage comes from the
/// shooter's timed impact, not from the projectile. The renderer is not here, so a spawned
/// projectile draws nothing.
/// </summary>
public class ProjectileManager : Singleton<ProjectileManager>
{
	public enum ProjectileType
	{
		Direct,
		Projectile
	}

	private List<string> _names = new List<string>();
	private List<ProjectileType> _types = new List<ProjectileType>();

	/// <summary>
	/// The same name and type always give the same handle.
	/// </summary>
	public int GetProjectileHandle( string name, ProjectileType type, FixedVector2 projectileParams )
	{
		for( int i = 0; i < _names.Count; i++ )
		{
			if( _names[i] == name && _types[i] == type )
			{
				return i;
			}
		}
		_names.Add( name );
		_types.Add( type );
		return _names.Count - 1;
	}

	public ProjectileType GetProjectileType( int handle )
	{
		return _types[handle];
	}

	public void SpawnProjectile( int handle, object fireNode, FixedVector3 target, FixedFloat flightTime )
	{
	}

	public void SpawnProjectile( int handle, object fireNode, WorldPosition target, FixedVector3 velocity, FixedFloat flightTime )
	{
	}
}
