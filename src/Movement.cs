/// <summary>
/// Moves the unit at its speed and turns it at its turn speed. Heading for a target, it follows
/// the nearest channel of its side toward the enemy end, and goes straight for the target once
/// that is nearer than the next channel point.
/// </summary>
public class Movement : EntityPlugin< MovementDefinition >
{
	private FixedFloat _speedOverload = FixedFloat.Zero;

	public bool Jumping
	{
		get { return false; }
	}

	public float JumpTime
	{
		get { return 0; }
	}

	/// <summary>
	/// A nonzero speed replaces the definition's until it is set back to zero.
	/// </summary>
	public void OverloadedSpeed( FixedFloat speed )
	{
		_speedOverload = speed;
	}

	public FixedFloat Speed
	{
		get { return _speedOverload != FixedFloat.Zero ? _speedOverload : Definition.Speed; }
	}

	public void MoveTowardsTarget( FixedFloat elapsedTime, Entity target )
	{
		if( target != null )
		{
			MoveTowardsLocation( elapsedTime, NextWaypoint( target.Position2d ) );
		}
	}

	/// <summary>
	/// Moves straight toward the location and stops exactly on it.
	/// </summary>
	public void MoveTowardsLocation( FixedFloat elapsedTime, FixedVector2 location )
	{
		FixedVector2 heading = location - _entity.Position2d;
		FixedFloat distance = heading.Normalize();
		FixedFloat step = Speed * elapsedTime;
		if( distance <= step )
		{
			_entity.Position2d = location;
		}
		else
		{
			_entity.Position2d = _entity.Position2d + heading * step;
		}

		if( distance != FixedFloat.Zero )
		{
			FixedFloat remaining;
			TurnTowards( heading, elapsedTime, out remaining );
		}
	}

	/// <summary>
	/// Turns toward the direction by at most TurnSpeed times the time, and gives the angle still
	/// to turn.
	/// </summary>
	public void TurnTowards( FixedVector2 direction, FixedFloat elapsedTime, out FixedFloat remainingAngle )
	{
		FixedFloat rotation = _entity.Rotation;
		remainingAngle = TurnStep( ref rotation, FixedVector2.AngleFromDirection( direction ), Definition.TurnSpeed * elapsedTime );
		_entity.Rotation = rotation;
	}

	/// <summary>
	/// Turns rotation the short way toward target by at most maxTurn, and gives the angle still
	/// to turn.
	/// </summary>
	public static FixedFloat TurnStep( ref FixedFloat rotation, FixedFloat target, FixedFloat maxTurn )
	{
		FixedFloat difference = WrapAngle( target - rotation );
		if( FixedFloat.Abs( difference ) <= maxTurn )
		{
			rotation = rotation + difference;
			return FixedFloat.Zero;
		}
		rotation = rotation + ( difference > FixedFloat.Zero ? maxTurn : -maxTurn );
		return FixedFloat.Abs( difference ) - maxTurn;
	}

	/// <summary>
	/// The same angle within (-pi, pi].
	/// </summary>
	public static FixedFloat WrapAngle( FixedFloat angle )
	{
		FixedFloat fullTurn = FixedFloat.PI + FixedFloat.PI;
		while( angle > FixedFloat.PI )
		{
			angle -= fullTurn;
		}
		while( angle <= -FixedFloat.PI )
		{
			angle += fullTurn;
		}
		return angle;
	}

	private FixedVector2 NextWaypoint( FixedVector2 target )
	{
		ArenaLogicManager arena = Singleton<ArenaLogicManager>.Instance;
		BattleChannel channel = arena == null || arena.ArenaLogic == null ? null : arena.ArenaLogic.GetTargetChannel( _entity.Side, _entity.Position2d );
		if( channel == null )
		{
			return target;
		}

		// Side 0 advances toward +x and side 1 toward -x.
		FixedFloat direction = _entity.Side == 0 ? FixedFloat.One : -FixedFloat.One;
		FixedVector2 position = _entity.Position2d;
		foreach( BattleChannel.BattleChannelPoint point in channel.OrderedPoints( direction ) )
		{
			if( ( point.Centre.x - position.x ) * direction > FixedFloat.Half )
			{
				return ( target - position ).sqrMagnitude <= ( point.Centre - position ).sqrMagnitude ? target : point.Centre;
			}
		}
		return target;
	}
}
