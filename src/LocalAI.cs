using System.Collections.Generic;

/// <summary>
/// The AI opponent of a battle. While enabled it plays its cards, one whenever it can afford it:
/// in its forced order, where it has one, else at random. A unit goes down at a random point of the
/// field's width, clamped into its deploy area; a card that may go anywhere goes on one of the
/// other side's units.
/// </summary>
public static class LocalAI
{
	public static bool Enabled = true;
	public static LocalAIDefinition ForcedAI;

	private static LocalAIDefinition _ai;
	private static int _side;
	private static int _played;
	private static int _nextCard;

	public static LocalAIDefinition Opponent
	{
		get { return _ai; }
	}

	public static void Start( LocalAIDefinition ai, int side )
	{
		_ai = ai;
		_side = side;
		_played = 0;
		_nextCard = NextCard();
	}

	private static int NextCard()
	{
		return _ai.ForcedCardOrder != null ? _ai.ForcedCardOrder[_played % _ai.ForcedCardOrder.Length] : UnityEngine.Random.Range( 0, _ai.Cards.Length );
	}

	public static void Update( BattleRoom room )
	{
		if( !Enabled || _ai == null || room.BattleState.Ended )
		{
			return;
		}
		EntityDefinition card = GameData<GameData_Cards>.Instance.GetCard( _ai.Cards[_nextCard] );
		if( !room.GetCommandPoints( _side ).CanAfford( card.CostDefinition.Cost ) )
		{
			return;
		}
		FixedVector2 point = new FixedVector2( FixedFloat.Zero, FixedFloat.FromFloat( UnityEngine.Random.Range( -5.0f, 5.0f ) ) );
		List<Entity> enemies = room.World.GetEnemies( _side );
		if( card.DeployDefinition.DeployableAnywhere && enemies.Count > 0 )
		{
			point = enemies[UnityEngine.Random.Range( 0, enemies.Count )].Position2d;
		}
		if( room.DeployCard( _side, card, _ai.CardLevels[_nextCard], point ) )
		{
			_played++;
			_nextCard = NextCard();
		}
	}
}
