/// <summary>
/// A plugin with its typed definition.
/// </summary>
public abstract class EntityPlugin<T> : EntityPlugin where T : EntityPluginDefinition<T>
{
	protected T _definition;

	public T Definition
	{
		get { return _definition; }
	}

	public override void Attach( Entity owner, EntityPluginDefinition definition )
	{
		_entity = owner;
		_definition = (T)definition;
	}
}
