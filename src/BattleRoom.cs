using System;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// One battle between side 0 and side 1: the simulation, the world, the command points of each
/// side and the state of the battle. Start places both sides' towers; a card is deployed at a
/// point for its cost, clamped into the side's deploy area. Each deploy is kept for the replay,
/// and a replay's room deploys the recorded ones at the steps they were made.
/// </summary>
public class BattleRoom
{
	public enum GameType
	{
		Multiplayer,
		MultiplayerRanked,
		SinglePlayerRanked
	}

	private readonly BattleCommandPoints[] _commandPoints;
	private readonly int[] _sideLevels;
	private readonly DateTime _startTime;

	/// <summary>
	/// The deck's cards, by index, in the order that the hand takes them; all of them in the deck's
	/// order when null.
	/// </summary>
	public static int[] LocalPlayerCardIndices;

	public readonly GameSimulation Simulation;
	public readonly World World;
	public readonly BattleState BattleState;
	public int LocalPlayerIndex;
	public int LocalPlayerSide;
	public bool Replay;
	public string MatchId;
	public GameType MatchType;
	public Player EnemyPlayer;
	public BattleReplayData ReplayData;
	public BattleCards LocalPlayerBattleCards = new BattleCards( new Card[0] );
	/// <summary>
	/// What each side deploys has its health scaled by its multiplier.
	/// </summary>
	public FixedFloat[] HealthMultipliers = { FixedFloat.One, FixedFloat.One };
	/// <summary>
	/// The deploys made, in order: the step, side, card, level and point of each.
	/// </summary>
	public readonly DatabaseObject Deploys = new DatabaseObject();
	private int _deployed;
	private int _replayed;

	/// <summary>
	/// The local side's command points grow by BattleCommandPoints.LocalPlayerCommandPointMutliplier,
	/// the other side's by EnemyPlayerCommandPointMutliplier.
	/// </summary>
	public BattleRoom( DateTime startTime, int localPlayerSide, int side0Level, int side1Level )
	{
		_startTime = startTime;
		LocalPlayerSide = localPlayerSide;
		LocalPlayerIndex = localPlayerSide;
		_sideLevels = new int[] { side0Level, side1Level };

		GameData_BattleParameters parameters = GameData<GameData_BattleParameters>.Instance;
		BattleState.MinimumDeploymentTime = parameters.MinimumDeploymentTime;

		Simulation = new GameSimulation( startTime );
		World = new World();
		BattleState = new BattleState( startTime, parameters.BattleDuration );
		_commandPoints = new BattleCommandPoints[2];
		for( int side = 0; side < 2; side++ )
		{
			_commandPoints[side] = new BattleCommandPoints( Simulation, side == localPlayerSide ? BattleCommandPoints.LocalPlayerCommandPointMutliplier : BattleCommandPoints.EnemyPlayerCommandPointMutliplier );
		}
		Simulation.UpdateSimulation += World.Update;
		Simulation.UpdateSimulation += UpdateBattleState;
	}

	/// <summary>
	/// Places the towers of both sides; the room must be the battle manager's current game. A
	/// replay's room plays its record's deploys.
	/// </summary>
	public void Start()
	{
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.SpawnTowers( _sideLevels[0], _sideLevels[1] );
		if( Replay )
		{
			Simulation.StepStarting += DeployReplayed;
		}
	}

	private long Step
	{
		get { return ( Simulation.SimulationTime - _startTime ).Ticks / GameSimulation.TimeStep.ToTimeSpan().Ticks; }
	}

	/// <summary>
	/// Before a step, the recorded deploys made after as many steps as have run, each side holding
	/// the command points that it held when the battle deployed it (a tutorial may have given some).
	/// </summary>
	private void DeployReplayed()
	{
		DatabaseObject deploy;
		while( ( deploy = ReplayData.Deploys.GetObject( _replayed.ToString() ) ) != null && deploy.GetLong( "Step", 0 ) <= Step )
		{
			_replayed++;
			FixedVector2 point = new FixedVector2( FixedFloat.FromFixedValue( deploy.GetLong( "X", 0 ) ), FixedFloat.FromFixedValue( deploy.GetLong( "Y", 0 ) ) );
			int side = deploy.GetInt( "Side" );
			if( deploy.Contains( "Points" ) )
			{
				_commandPoints[side].CommandPoints = FixedFloat.FromFixedValue( deploy.GetLong( "Points", 0 ) );
			}
			DeployCard( side, GameData<GameData_Cards>.Instance.GetCard( deploy.GetString( "Card" ) ), deploy.GetInt( "Level" ), point );
		}
	}

	public BattleCommandPoints GetCommandPoints( int side )
	{
		return _commandPoints[side];
	}

	public BattleCommandPoints LocalPlayerCommandPoints
	{
		get { return _commandPoints[LocalPlayerSide]; }
	}

	/// <summary>
	/// Refused, with false, when the battle is over or the side can't afford the card (a replay's
	/// recorded deploy, which the battle accepted, is not refused for its cost). The point
	/// is clamped into the side's open deploy area, or anywhere on the field for a card that may
	/// go anywhere. Support cards come in from their side's support location and drop around the
	/// point.
	/// </summary>
	public bool DeployCard( int side, EntityDefinition card, int level, FixedVector2 point )
	{
		int cost = card.CostDefinition != null ? card.CostDefinition.Cost : 0;
		if( BattleState.Ended || !Replay && !_commandPoints[side].CanAfford( cost ) )
		{
			Debug.Log( "Side " + side + " can't deploy " + card.Id + " now" );
			return false;
		}

		DatabaseObject deploy = new DatabaseObject().Set( "Step", Step ).Set( "Side", side ).Set( "Card", card.Id ).Set( "Level", level ).Set( "Points", _commandPoints[side].CommandPoints.RawValue );
		Deploys.Set( ( _deployed++ ).ToString(), deploy.Set( "X", point.x.RawValue ).Set( "Y", point.y.RawValue ) );

		FixedVector2 size = card.BaseplateDefinition != null ? card.BaseplateDefinition.Size : FixedVector2.Zero;
		FixedRect area = new FixedRect();
		area.min = point - size * FixedFloat.Half;
		area.max = area.min + size;
		ArenaLogic arena = Singleton<ArenaLogicManager>.Instance.ArenaLogic;
		FixedVector2 position = arena.ClampSpawnPosition( side, area, card.DeployDefinition.DeployableAnywhere );

		FixedFloat delay;
		_commandPoints[side].Spend( cost, out delay );

		FixedFloat rotation = arena.GetRotation( side ) * FixedFloat.Deg2Rad;
		if( card.PayloadDefinition != null )
		{
			Entity support = World.DeployEntity( card, side, side, level, arena.GetSupportLocation( side ), rotation, delay );
			support.Payload.PayloadPoint = position;
			ScaleHealth( support, side );
		}
		else
		{
			int count = Math.Max( card.DeployDefinition.DeployCount, 1 );
			for( int i = 0; i < count; i++ )
			{
				FixedVector2 offset = i < card.DeployDefinition.DeployOffsets.Length ? card.DeployDefinition.DeployOffsets[i] : FixedVector2.Zero;
				ScaleHealth( World.DeployEntity( card, side, side, level, position + World.GetRotatedOffset( side, offset ), rotation, delay ), side );
			}
		}
		return true;
	}

	private void ScaleHealth( Entity entity, int side )
	{
		if( entity.Health != null )
		{
			entity.Health.Scale( HealthMultipliers[side] );
		}
	}

	/// <summary>
	/// The player's rating when the replayed battle was fought.
	/// </summary>
	public int GetMatchRating( string playerId )
	{
		return ReplayData.HomePlayer.PlayerId == playerId ? ReplayData.HomePlayer.Rating : ReplayData.AwayPlayer.Rating;
	}

	/// <summary>
	/// Ends the room for good: its entities are shut down and its simulation stops.
	/// </summary>
	public void Shutdown()
	{
		World.Shutdown();
		Simulation.Shutdown();
	}

	public void OnUpdate( float elapsedTime )
	{
		if( !BattleState.Ended )
		{
			Simulation.Update( elapsedTime );
		}
	}

	private void UpdateBattleState( FixedFloat elapsedTime )
	{
		if( !BattleState.Ended )
		{
			BattleState.Update();
			if( BattleState.Ended )
			{
				World.OnBattleEnded( BattleState.Winner );
			}
		}
	}
}
