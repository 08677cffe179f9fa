/// <summary>
/// A part of an entity's behaviour, made from its definition when the entity spawns.
/// </summary>
public abstract class EntityPlugin
{
	protected Entity _entity;

	public Entity entity
	{
		get { return _entity; }
	}

	public abstract void Attach( Entity owner, EntityPluginDefinition definition );

	public virtual void OnInit()
	{
	}

	public virtual void OnShutdown()
	{
	}
}
