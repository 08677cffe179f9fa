/*
 * Shows a preview of where the selected battle card would land, following a position supplied each
 * frame. Update rebuilds the preview through UpdateDefinition only when the selected definition
 * changes, attaching range rings, models, agro and impact entries relative to a single root
 * object, and afterwards just moves that root, feeds the position to AgroUtil and ImpactUtil, and
 * places the deploy text. Deactivating, or having no selected card, clears everything and forgets
 * the definition so the next selection rebuilds. HideCursor reports whether a target-style impact
 * ring is attached while active.
 */
using System;
using UnityEngine;

public class SpawnPreviewer
{
	private GameObject _rootTransform;
	private EntityDefinition _currentDefinition;
	private SpawnerDisplayTextUpdater _displayText;
	private bool _active = false;
	private bool _attachedHidesCursor = false;
	private RangeUtil _rangeRings;

	public SpawnPreviewer()
	{
		RangeUtil.LoadResources();

		// Every preview visual is parented to this object, so moving it moves them all.
		_rootTransform = new GameObject("SpawnPreview");
		_displayText = new SpawnerDisplayTextUpdater();
		_rangeRings = new RangeUtil();
	}

	public void Update(FixedVector2 position)
	{
		if (_active)
		{
			if (Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards.SelectedCard != null)
			{
				EntityDefinition definition = Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards.SelectedCard.CardDefinition;
				UpdateDefinition(definition);
			
				FixedVector3 transformPosition = FixedVector3.FromVector2(position);
				_rootTransform.transform.position = transformPosition;
			
				AgroUtil.UpdateAgroEntries(position);
				ImpactUtil.UpdateImpactEntries(position);
				_displayText.UpdateDisplayPosition(transformPosition + definition.GUIDisplayDefinition.SpawnDisplayOffset);
			}
			else
			{
				ClearAttachments();
				// Clearing the definition makes the next selected card, even the same one, rebuild
				// its visuals.
				_currentDefinition = null;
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
				ClearAttachments();
				_currentDefinition = null;
			}

			_displayText.SetVisible(active);
		}
	}

	public bool HideCursor
	{
		get
		{
			// The flag is set only by AttachVisualsForDefinition when it draws a target ring, and
			// reset whenever attachments are cleared.
			return _active && _attachedHidesCursor;
		}
	}

	private void ClearAttachments()
	{
		_rangeRings.Clear();
		ModelUtil.Clear();
		AgroUtil.Clear();
		ImpactUtil.Clear();

		_attachedHidesCursor = false;
	}

	/// <summary>
	/// offset is already rotated for the local side and is relative to the root. Each call first
	/// resets the cursor flag, so after several calls the flag reflects the last definition
	/// attached.
	/// </summary>
	private void AttachVisualsForDefinition(EntityDefinition cardDefinition, int side, FixedVector2 offset, FixedFloat rotation)
	{
		_attachedHidesCursor = false;

		if (cardDefinition.PayloadDefinition != null)
		{
			if (cardDefinition.DamageDefinition != null)
			{
				BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;

				FixedFloat impactScale = cardDefinition.DamageDefinition.ImpactScale;

				if (impactScale > FixedFloat.Zero)
				{
					if (cardDefinition.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Wave)
					{
						// A wave impact is drawn as one rectangle whose width is the impact scale
						// times the wave subdivisions; scale 2 with 3 subdivisions gives 6, with
						// height ImpactScale2.
						_rangeRings.AttachRectangleRangeRing(_rootTransform.transform, offset + room.World.GetRotatedOffset(side, FixedVector2.Zero), impactScale*cardDefinition.PayloadDefinition.WaveSubdivisions, cardDefinition.DamageDefinition.ImpactScale2);

						if (cardDefinition.DamageDefinition.Damage > FixedFloat.Zero)
						{
							ImpactUtil.AddImpactEntry(cardDefinition.DamageDefinition.ImpactType, offset + room.World.GetRotatedOffset(side, FixedVector2.Zero), impactScale*FixedFloat.FromIntValue(cardDefinition.PayloadDefinition.WaveSubdivisions), cardDefinition.DamageDefinition.ImpactScale2);
						}
					}
					else
					{
						// Other impact types get one indicator per payload target, each placed at
						// its target rotated for the local side.
						for (int i = 0; i < cardDefinition.PayloadDefinition.PayloadTargets.Length; ++i)
						{
							bool isSquareRingStyle = cardDefinition.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Square;

							// if it's the new style, square, attach a square
							if (isSquareRingStyle)
							{
								_rangeRings.AttachSquareRangeRing(_rootTransform.transform, offset + room.World.GetRotatedOffset(side, cardDefinition.PayloadDefinition.PayloadTargets[i]), impactScale, 0);
							}
							else if (cardDefinition.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Rectangle)
							{
								// if the art style is rectangular, draw a rectangle using the ring renderer, scaled appropriately.
								_rangeRings.AttachRectangleRangeRing(_rootTransform.transform, offset + room.World.GetRotatedOffset(side, cardDefinition.PayloadDefinition.PayloadTargets[i]), impactScale, cardDefinition.DamageDefinition.ImpactScale2);
							}
							else
							{
								// else, just draw a target
								_rangeRings.AttachRangeRingTarget(_rootTransform.transform, offset + room.World.GetRotatedOffset(side, cardDefinition.PayloadDefinition.PayloadTargets[i]), impactScale);

								_attachedHidesCursor = true;
							}

							// Impact entries are added only when the payload deals damage; the
							// rings are drawn regardless.
							if (cardDefinition.DamageDefinition.Damage > FixedFloat.Zero)
							{
								ImpactUtil.AddImpactEntry(cardDefinition.DamageDefinition.ImpactType, offset + room.World.GetRotatedOffset(side, cardDefinition.PayloadDefinition.PayloadTargets[i]), impactScale, cardDefinition.DamageDefinition.ImpactScale2);
							}
						}
					}
				}
			}
		}
		else if (cardDefinition.ModelDefinition != null)
		{
			Vector3 posScale = Vector3.one;
			// Infantry models are enlarged by half again in portrait orientation.
			if (cardDefinition.CardType == CardType.Infantry && GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
			{
				posScale = new Vector3(1.5f, 1.5f, 1.5f);
			}

			ModelUtil.AttachModel(_rootTransform.transform, cardDefinition.ModelDefinition.Model, offset, rotation, posScale);
		}

		// A shield model is added on top of the unit's own model, with the same scaling rule.
		if (cardDefinition.UnitShieldDefinition != null && cardDefinition.UnitShieldDefinition.ShieldDefinition.ModelDefinition != null)
		{
			Vector3 posScale = Vector3.one;
			if (cardDefinition.CardType == CardType.Infantry && GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
			{
				posScale = new Vector3(1.5f, 1.5f, 1.5f);
			}

			ModelUtil.AttachModel(_rootTransform.transform, cardDefinition.UnitShieldDefinition.ShieldDefinition.ModelDefinition.Model, offset, rotation, posScale);
		}

		// A definition with neither baseplate nor exclusion region yields a zero-size rect at the
		// offset that targets all.
		if (cardDefinition.PayloadDefinition == null && cardDefinition.FortifyDefinition == null)
		{
			FixedVector2 halfSize = FixedVector2.Zero;
			TargetingDefinition.TargetType targetType = TargetingDefinition.TargetType.All;

			if (cardDefinition.BaseplateDefinition != null)
			{
				targetType = TargetingDefinition.TargetType.Buildings;
				halfSize = cardDefinition.BaseplateDefinition.Size*FixedFloat.Half;
			}
			else if (cardDefinition.ExclusionRegionDefinition != null)
			{
				targetType = TargetingDefinition.TargetType.All;
				// The exclusion size is swapped, its y going into x and its x into y.
				halfSize.x = cardDefinition.ExclusionRegionDefinition.Size.y;
				halfSize.y = cardDefinition.ExclusionRegionDefinition.Size.x;
			}

			FixedRect rect = new FixedRect();
			rect.min = offset - halfSize;
			rect.max = offset + halfSize;

			AgroUtil.AddAgroEntry(targetType, rect);
		}

		// Only buildings with a shooter and a positive range get a range ring, with RangeMin as
		// the dead zone.
		if (cardDefinition.BaseplateDefinition != null && cardDefinition.ShooterDefinition != null)
		{
			FixedFloat range = cardDefinition.ShooterDefinition.Range;
			FixedFloat rangeMin = cardDefinition.ShooterDefinition.RangeMin;
			if (range > FixedFloat.Zero)
			{
				_rangeRings.AttachRangeRing(_rootTransform.transform, offset, range, rangeMin);
			}
		}

		// Lets the input manager re-read the cursor hiding state after the flag may have changed.
		Singleton<BattleInputManager>.Instance.HideStateUpdated();
	}

	private void UpdateDefinition(EntityDefinition cardDefinition)
	{
		// positions are the only things that need updated per frame
		if (_currentDefinition != cardDefinition)
		{
			_currentDefinition = cardDefinition;

			ClearAttachments();

			BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
			int side = room.LocalPlayerSide;
			FixedFloat rotation = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetRotation(side);

			// Deploy offsets take precedence over spawner settings; a definition with neither
			// attaches nothing.
			if (cardDefinition.DeployDefinition.DeployCount > 0)
			{
				for (int i = 0; i < cardDefinition.DeployDefinition.DeployCount; ++i)
				{
					AttachVisualsForDefinition(cardDefinition, side, room.World.GetRotatedOffset(side, cardDefinition.DeployDefinition.DeployOffsets[i]), rotation);
				}
			}
			else if (cardDefinition.SpawnerDefinition != null)
			{
				// offsetId runs across all spawn groups, so SpawnCounts {2, 1} uses offsets 0 and
				// 1 for the first spawned definition and offset 2 for the second; SpawnOffsets
				// needs at least as many entries as the counts add up to.
				int offsetId = 0;
				for (int i = 0; i < cardDefinition.SpawnerDefinition.SpawnCounts.Length; ++i)
				{
					for (int j = 0; j < cardDefinition.SpawnerDefinition.SpawnCounts[i]; ++j)
					{
						AttachVisualsForDefinition(cardDefinition.SpawnerDefinition.SpawnDefinitions[i], side, room.World.GetRotatedOffset(side, cardDefinition.SpawnerDefinition.SpawnOffsets[offsetId]), rotation);
						++offsetId;
					}
				}
			}
		}
	}
}
