using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlacementPreviewTests
{
	static List<string> Shown(string path)
	{
		List<string> names = new List<string>();
		foreach (Transform child in GameObject.Find(path).transform)
		{
			if (child.gameObject.activeSelf)
			{
				names.Add(child.name + " " + child.localScale);
			}
		}
		return names;
	}

	[Fact]
	public void PlacingACardPreviewsItWhereTheCursorIs()
	{
		BattleRoom room = Battle.Start();
		Singleton<BattleInputManager>.Create();
		BattleInputManager input = Singleton<BattleInputManager>.Instance;
		room.LocalPlayerBattleCards = new BattleCards(new[] { new Card("MortarPit"), new Card("AirStrike") });
		Entity enemy = Battle.Place(room, 1, "Infantry", 2, 2);

		// A building shows its ghost and its range and dead-zone rings; enemies that would turn
		// on it are marked, and the open spawn area is lit.
		room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(0);
		input.UpdateCursor(Battle.At(-3, 2));
		Assert.Equal(new[] { "Buildings/MortarPit(Clone) (1, 1, 1)", "3D/Models/Props/RangeRing(Clone)(Clone) (8, 0.25, 8)", "3D/Models/Props/RangeRingMin(Clone)(Clone) (3, 0.25, 3)" }, Shown("SpawnPreview"));
		Assert.Equal("(-3, 0, 2)", GameObject.Find("SpawnPreview").transform.position.ToString());
		Assert.True(enemy.GUIDisplay.SpawningAgro);
		Assert.Equal(new[] { "SpawnArea_01 (1, 1, 1)" }, Shown("PlayerVisualOrientation/SpawnArea"));
		Assert.True(Cursor.visible);

		// The deploy label follows the cursor, in whole units.
		Transform label = GameObject.Find("WorldUI/HudText").transform.Find("UI/HudTextDeploy(Clone)");
		Assert.True(label.gameObject.activeSelf);
		input.UpdateCursor(Battle.At(-5.5f, -9));
		Assert.Equal("(-6, 0, 0)", label.localPosition.ToString());
		Assert.False(enemy.GUIDisplay.SpawningAgro);

		// A strike shows its target ring instead of the cursor.
		room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(1);
		input.UpdateCursor(Battle.At(5, 3));
		Assert.Equal(new[] { "3D/Models/Props/RangeRingTarget(Clone)(Clone) (2, 0.25, 2)" }, Shown("SpawnPreview"));
		Assert.False(Cursor.visible);

		// With the enemy's first tower down, the area beside it opens for a building.
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTower(1, "Tower1").Entity.Health.TakeDamage(FixedFloat.FromIntValue(10000));
		Battle.Run(room, 0.2f);
		room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(0);
		input.UpdateCursor(Battle.At(-3, 2));
		Assert.Equal(new[] { "SpawnArea_03 (1, 1, 1)" }, Shown("PlayerVisualOrientation/SpawnArea"));

		// Letting go plays the card and clears the preview.
		input.SpawnSelectedAtScreenPos(new Vector2(-3, 2));
		Assert.Equal(Battle.At(-3, 2), Battle.Find(room, 0, "MortarPit").Position2d);
		Assert.Empty(Shown("SpawnPreview"));
		Assert.Empty(Shown("PlayerVisualOrientation/SpawnArea"));
		Assert.False(label.gameObject.activeSelf);
	}
}
