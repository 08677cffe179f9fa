/*
 * Highlights one of four spawn-area objects in the arena depending on which enemy towers still
 * stand, showing at most one at a time. SetActive(true) caches the two enemy towers and must come
 * before Update, which reads them each frame and swaps the shown highlight when the choice
 * changes.
 */
using UnityEngine;

public class SpawnRegionExcludePreview
{
	private GameObject _currentHighlight;
	private GameObject _spawnRegion1;
	private GameObject _spawnRegion2;
	private GameObject _spawnRegion3;
	private GameObject _spawnRegion4;
	private bool _active = false;
	private ArenaTower _tower1;
	private ArenaTower _tower2;

	public SpawnRegionExcludePreview()
	{
		GameObject arenaRoot = GameObject.Find("PlayerVisualOrientation/SpawnArea");

		// If the root is missing the regions stay null and no highlight is ever shown.
		if (arenaRoot != null)
		{
			_spawnRegion1 = arenaRoot.FindInChildren("SpawnArea_01");
            _spawnRegion2 = arenaRoot.FindInChildren("SpawnArea_02");
            _spawnRegion3 = arenaRoot.FindInChildren("SpawnArea_03");
            _spawnRegion4 = arenaRoot.FindInChildren("SpawnArea_04");
		}
	}

	private GameObject GetHighlightToUse()
	{
		GameObject result = null;

		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;

		// No selected card, or one deployable anywhere, gives null, which hides the current
		// highlight.
		if (room.LocalPlayerBattleCards.SelectedCard != null && !room.LocalPlayerBattleCards.SelectedCard.CardDefinition.DeployDefinition.DeployableAnywhere)
		{
			if (!_tower1.IsAlive)
			{
				if (!_tower2.IsAlive)
				{
					result = _spawnRegion4;
				}
				else 
				{
					// Which of regions 2 and 3 matches a fallen tower depends on the local side:
					// for side 0, tower 1 down gives region 3 and tower 2 down gives region 2, and
					// side 1 reverses this.
					if (room.LocalPlayerSide == 0)
					{
						result = _spawnRegion3;
					}
					else
					{
						result = _spawnRegion2;
					}
				}
			}
			else if (!_tower2.IsAlive)
			{
				if (room.LocalPlayerSide == 0)
				{
					result = _spawnRegion2;
				}
				else 
				{
					result = _spawnRegion3;
				}
			}
			else
			{
				result = _spawnRegion1;
			}
		}

		return result;
	}

	public void Update()
	{
		if (_active)
		{
			GameObject currentHighlight = GetHighlightToUse();

			if (_currentHighlight != currentHighlight)
			{
				if (_currentHighlight != null)
				{
					_currentHighlight.SetActive(false);
				}

				_currentHighlight = currentHighlight;

				if (_currentHighlight != null)
				{
					_currentHighlight.SetActive(true);
				}
			}
		}
	}

	public void SetActive(bool active)
	{
		if (_active != active)
		{
			_active = active;

			if (!active)
			{
				if (_currentHighlight != null)
				{
					_currentHighlight.SetActive(false);
					_currentHighlight = null;
				}
			}

			if (active)
			{
				// Cache enemy towers
				BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
				int enemySide = room.LocalPlayerSide;
				// With two sides, side 0 yields enemy 1 and side 1 yields enemy 0.
				enemySide = (enemySide + 1) % 2;

				_tower1 = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTower(enemySide, "Tower1");
				_tower2 = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTower(enemySide, "Tower2");
			}
		}
	}
}
