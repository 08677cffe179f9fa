/*
 * Builds a battle entity from its definition and gives typed access to the plugins it made. The
 * constructor walks the definition's plugin list in order and creates and attaches each registered
 * plugin, indexing it by its registered name. It then places the entity through the WorldPosition
 * plugin, and only after that calls every plugin's OnInit. Shutdown runs OnShutdown in the same
 * order and destroys the game object. The named getters, position, facing and the liveness and
 * targeting checks all read through that plugin index, so an entity lacking a plugin gets null or
 * a default from them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit, building, tower or effect in a battle: its definition, side and level, and the plugins
/// made from the definition, found by the names that they were registered under.
/// </summary>
public class Entity
{
	/// <summary>
	/// Plugins by registered name, for the getters; a second plugin with the same name replaces the
	/// first here but stays in _pluginList.
	/// </summary>
	private readonly Dictionary<string, EntityPlugin> _plugins = new Dictionary<string, EntityPlugin>();
	/// <summary>
	/// Creation order, which OnInit and OnShutdown both follow.
	/// </summary>
	private readonly List<EntityPlugin> _pluginList = new List<EntityPlugin>();
	private bool _markedForDeath;

	public readonly EntityDefinition Definition;
	public readonly int Side;
	public readonly int Player;
	public readonly int Level;
	public GameObject GameObject;

	public Entity( EntityDefinition definition, int side, int player, int level, FixedVector3 position, FixedFloat rotation )
	{
		Definition = definition;
		Side = side;
		Player = player;
		Level = level;
		GameObject = new GameObject( definition.Id );

		foreach( EntityPluginDefinition pluginDefinition in definition.PluginDefinitions )
		{
			// A null definition is skipped, and CreatePlugin gives null for a plugin type that was
			// never registered, so neither adds a plugin.
			EntityPlugin plugin = pluginDefinition == null ? null : pluginDefinition.CreatePlugin();
			if( plugin != null )
			{
				plugin.Attach( this, pluginDefinition );
				_plugins[pluginDefinition.PluginName] = plugin;
				_pluginList.Add( plugin );
			}
		}

		// Position and rotation are stored only when a WorldPosition plugin was made, and they are
		// set before any OnInit so plugins start from the spawn pose.
		if( WorldPosition != null )
		{
			WorldPosition.Position = position;
			WorldPosition.Rotation = rotation;
		}

		// OnInit runs only after every plugin is attached, so a plugin may look up its siblings
		// through the getters during init.
		foreach( EntityPlugin plugin in _pluginList )
		{
			plugin.OnInit();
		}
	}

	public void Shutdown()
	{
		foreach( EntityPlugin plugin in _pluginList )
		{
			plugin.OnShutdown();
		}
		// Clearing GameObject makes IsAlive false from here on.
		GameObject.Destroy( GameObject );
		GameObject = null;
	}

	private T Get<T>( string name ) where T : EntityPlugin
	{
		EntityPlugin plugin;
		// Null when no plugin has that name or the one found is not of type T.
		return _plugins.TryGetValue( name, out plugin ) ? plugin as T : null;
	}

	public AIAgent AIAgent { get { return Get<AIAgent>( "AIAgent" ); } }
	public Baseplate Baseplate { get { return Get<Baseplate>( "Baseplate" ); } }
	public BuffPlugin BuffPlugin { get { return Get<BuffPlugin>( "BuffPlugin" ); } }
	public Camo Camo { get { return Get<Camo>( "Camo" ); } }
	public CommandPointGenerator CommandPointGenerator { get { return Get<CommandPointGenerator>( "CommandPointGenerator" ); } }
	public Damage Damage { get { return Get<Damage>( "Damage" ); } }
	public DeathDamage DeathDamage { get { return Get<DeathDamage>( "DeathDamage" ); } }
	public Deploy Deploy { get { return Get<Deploy>( "Deploy" ); } }
	public ExclusionRegion ExclusionRegion { get { return Get<ExclusionRegion>( "ExclusionRegion" ); } }
	public Fortify Fortify { get { return Get<Fortify>( "Fortify" ); } }
	public GUIDisplay GUIDisplay { get { return Get<GUIDisplay>( "GUIDisplay" ); } }
	public Health Health { get { return Get<Health>( "Health" ); } }
	public Model Model { get { return Get<Model>( "Model" ); } }
	public Movement Movement { get { return Get<Movement>( "Movement" ); } }
	public Panjandrum Panjandrum { get { return Get<Panjandrum>( "Panjandrum" ); } }
	public Payload Payload { get { return Get<Payload>( "Payload" ); } }
	public SecondaryDamage SecondaryDamage { get { return Get<SecondaryDamage>( "SecondaryDamage" ); } }
	public SecondaryShooter SecondaryShooter { get { return Get<SecondaryShooter>( "SecondaryShooter" ); } }
	public SecondaryTargeting SecondaryTargeting { get { return Get<SecondaryTargeting>( "SecondaryTargeting" ); } }
	public Shooter Shooter { get { return Get<Shooter>( "Shooter" ); } }
	public Spawner Spawner { get { return Get<Spawner>( "Spawner" ); } }
	public Targeting Targeting { get { return Get<Targeting>( "Targeting" ); } }
	public WorldPosition WorldPosition { get { return Get<WorldPosition>( "WorldPosition" ); } }

	public CardType CardType
	{
		get { return Definition.CardType; }
	}

	/// <summary>
	/// Position, Position2d and Rotation read WorldPosition without a check, so they need an entity
	/// that has that plugin.
	/// </summary>
	public FixedVector3 Position
	{
		get { return WorldPosition.Position; }
	}

	public FixedVector2 Position2d
	{
		get { return FixedVector2.FromVector3( WorldPosition.Position ); }
		// Keeps the height: setting (3, 4) on a position of (1, 2, 5) gives (3, 2, 4).
		set { WorldPosition.Position = new FixedVector3( value.x, WorldPosition.Position.y, value.y ); }
	}

	/// <summary>
	/// The facing as a yaw in radians: 0 faces +y, pi / 2 faces +x.
	/// </summary>
	public FixedFloat Rotation
	{
		get { return WorldPosition.Rotation; }
		set { WorldPosition.Rotation = value; }
	}

	public FixedVector2 At
	{
		get { return FixedVector2.RotationVector( Rotation ); }
	}

	public FixedVector2 Right
	{
		// At with its components swapped and x negated: at rotation 0, At is (0, 1) and Right is
		// (1, 0).
		get { FixedVector2 at = At; return new FixedVector2( at.y, -at.x ); }
	}

	/// <summary>
	/// Alive until its health runs out or it is marked for death.
	/// </summary>
	public bool IsAlive
	{
		// An entity with no Health plugin stays alive until it is marked for death or shut down.
		get { return !_markedForDeath && GameObject != null && ( Health == null || Health.CurrentHealth > FixedFloat.Zero ); }
	}

	public bool MarkedForDeath
	{
		get { return _markedForDeath; }
		set { _markedForDeath = value; }
	}

	/// <summary>
	/// Only a living entity with health can be attacked, and a deploying one only once its
	/// targetable time has come.
	/// </summary>
	public bool IsTargetable
	{
		get { return IsAlive && Health != null && ( Deploy == null || Deploy.IsTargetable ); }
	}

	public bool HasCamo
	{
		get { return Camo != null && Camo.IsCamoEnabled; }
	}

	/// <summary>
	/// Where the entity is: land unless its deploy data says otherwise.
	/// </summary>
	public Domain Domain
	{
		get { return Deploy != null ? Deploy.Definition.DeployedDomain : Domain.Land; }
	}

	public override string ToString()
	{
		return Definition.Id + "(" + Side + ")";
	}
}
