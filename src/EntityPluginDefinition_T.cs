using System;

/// <summary>
/// Register names the plugin type that a definition of type T makes, once for the whole game.
/// </summary>
public abstract class EntityPluginDefinition<T> : EntityPluginDefinition where T : EntityPluginDefinition<T>
{
	private static Func<EntityPlugin> _factory;
	private static string _name;

	public static void Register<TPlugin>( string name ) where TPlugin : EntityPlugin<T>, new()
	{
		_factory = () => new TPlugin();
		_name = name;
	}

	public override string PluginName
	{
		get { return _name; }
	}

	public override EntityPlugin CreatePlugin()
	{
		return _factory == null ? null : _factory();
	}
}
