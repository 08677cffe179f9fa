using UnityEngine;

/// <summary>
/// A turning part of a model, such as a turret. Its world rotation is a yaw in radians, kept even
/// when the model has no such part.
/// </summary>
public class ModelNode
{
	private readonly Entity _entity;
	private readonly GameObject _node;

	public FixedFloat WorldRotation;

	public ModelNode( Entity entity, GameObject node )
	{
		_entity = entity;
		_node = node;
		WorldRotation = entity.Rotation;
	}

	public bool HasNode
	{
		get { return _node != null; }
	}

	/// <summary>
	/// Turns toward the direction by at most speed times the time, and gives the angle still to
	/// turn.
	/// </summary>
	public void TurnTowards( FixedVector2 direction, FixedFloat elapsedTime, FixedFloat speed, out FixedFloat remainingAngle )
	{
		remainingAngle = TurnTo( FixedVector2.AngleFromDirection( direction ), elapsedTime, speed );
	}

	/// <summary>
	/// Turns toward an angle measured from the entity's own facing.
	/// </summary>
	public void TurnLocalTowards( FixedFloat localAngle, FixedFloat elapsedTime, FixedFloat speed )
	{
		TurnTo( _entity.Rotation + localAngle, elapsedTime, speed );
	}

	private FixedFloat TurnTo( FixedFloat angle, FixedFloat elapsedTime, FixedFloat speed )
	{
		return Movement.TurnStep( ref WorldRotation, angle, speed * elapsedTime );
	}
}
