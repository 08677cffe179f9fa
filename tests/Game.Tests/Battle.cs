using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game, then a room with both sides at level 1 on the first arena is the current game.
/// </summary>
public static class Battle
{
	public static BattleRoom Start()
	{
		TestGame.LoadPlayer("battle");
		Singleton<BattleEnvironmentManager>.Instance.SetArena(1, true);

		BattleRoom room = new BattleRoom(new DateTime(2026, 1, 1), 0, 1, 1);
		Singleton<BattleManager>.Instance.CurrentGame = room;
		room.Start();
		return room;
	}

	public static EntityDefinition Card(string id)
	{
		return GameData<GameData_Cards>.Instance.GetCard(id);
	}

	public static FixedVector2 At(float x, float y)
	{
		return new FixedVector2(FixedFloat.FromFloat(x), FixedFloat.FromFloat(y));
	}

	/// <summary>
	/// Plays a card with enough command points for it.
	/// </summary>
	public static void Play(BattleRoom room, int side, string card, float x, float y)
	{
		room.GetCommandPoints(side).CommandPoints = BattleCommandPoints.MaxCommandPoints;
		if (!room.DeployCard(side, Card(card), 1, At(x, y)))
		{
			throw new InvalidOperationException(card + " was refused");
		}
	}

	public static void Run(BattleRoom room, float seconds)
	{
		for (float time = 0; time < seconds && !room.BattleState.Ended; time += 0.05f)
		{
			Time.Advance(0.05f);
			Singleton<BattleManager>.Instance.OnUpdate(0.05f);
		}
	}

	/// <summary>
	/// Once the battle's result is continued, watches the newest battle of the history to its end:
	/// the replay's result.
	/// </summary>
	public static string WatchNewest()
	{
		GUIMatchMaking.Instance.ExecuteFunction("Continue");
		for (int frame = 0; frame < 5 && GUIBattleHistoryManager.Instance.GetValue("Entries") == 0; frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
		((UIMappings)GUIBattleHistoryManager.Instance.GetObject("Entries", 0)).ExecuteFunction("Watch");
		UIMappings controls = (UIMappings)UIVariableMappingManager.GetMapping("ReplayControls");
		for (int frame = 0; frame < 2500 && controls.GetLabel("Result") == string.Empty; frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
		return controls.GetLabel("Result");
	}

	public static Entity Find(BattleRoom room, int side, string id)
	{
		return room.World.GetEntities(side).Find(entity => entity.Definition.Id == id);
	}

	/// <summary>
	/// Knocks down both sides' two outer towers, so that only the crown towers, at the ends of the
	/// arena, still shoot.
	/// </summary>
	public static void ClearOuterTowers(BattleRoom room)
	{
		ArenaLogic arena = Singleton<ArenaLogicManager>.Instance.ArenaLogic;
		foreach (int side in new[] { 0, 1 })
		{
			arena.GetTower(side, "Tower1").Entity.Health.TakeDamage(FixedFloat.FromIntValue(10000));
			arena.GetTower(side, "Tower2").Entity.Health.TakeDamage(FixedFloat.FromIntValue(10000));
		}
		Run(room, 0.1f);
	}

	/// <summary>
	/// Puts a unit of the card straight onto the field at a point, facing its side's way.
	/// </summary>
	public static Entity Place(BattleRoom room, int side, string card, float x, float y)
	{
		FixedFloat rotation = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetRotation(side) * FixedFloat.Deg2Rad;
		return room.World.DeployEntity(Card(card), side, side, 1, At(x, y), rotation, FixedFloat.Zero);
	}
}
