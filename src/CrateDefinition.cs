using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A crate: its art, how long it takes to open, its slots, and per arena what its rewards range
/// over.
/// </summary>
public class CrateDefinition
{
	public string Id;
	public bool DisplayInShop;
	public string CreateArt;
	public string WorldModel;
	public int OpenDuration;
	public CrateSlotsDefinition SlotsDefinition;
	public CrateArenaData[] CrateArenaData;

	private int _crc;

	/// <summary>
	/// Rolls each slot open at the arena: a forced card, or supplies, premium or cards of a
	/// rarity, by the slot's chances, in the amounts the arena's data allows. Cards are picked
	/// among those unlocked by the arena, without repeats.
	/// </summary>
	public List<CrateReward> GenerateReward( int arenaLevel )
	{
		CrateArenaData data = CrateArenaData[Math.Max( 1, Math.Min( arenaLevel, CrateArenaData.Length ) ) - 1];
		List<Card> available = Singleton<CardManager>.Instance.GetCardsUptoArena( arenaLevel );
		List<CrateReward> rewards = new List<CrateReward>();

		foreach( CrateSlotProbability slot in SlotsDefinition.CrateRewardDefinitions )
		{
			if( ( slot.Arena != -1 && slot.Arena > arenaLevel ) || UnityEngine.Random.Range( 0.0f, 1.0f ) > slot.SlotChance )
			{
				continue;
			}

			CrateReward reward = new CrateReward();
			float roll = UnityEngine.Random.Range( 0.0f, 1.0f );
			if( !string.IsNullOrEmpty( slot.ForcedCardId ) )
			{
				reward.Card = new Card( slot.ForcedCardId, slot.ForcedCardCount );
			}
			else if( roll < slot.SuppliesChance )
			{
				reward.Supplies = UnityEngine.Random.Range( data.SuppliesMin, data.SuppliesMax + 1 );
			}
			else if( roll < slot.SuppliesChance + slot.PremiumChance )
			{
				reward.Premium = UnityEngine.Random.Range( data.PremiumMin, data.PremiumMax + 1 );
			}
			else
			{
				RarityDefinition.RarityType rarity = slot.PickRarity( UnityEngine.Random.Range( 0.0f, 1.0f ) );
				int[] counts = { data.CommonMin, data.CommonMax, data.RareMin, data.RareMax, data.EpicMin, data.EpicMax, data.LegendaryMin, data.LegendaryMax };
				Card card = CardManager.GetRandomCard( available, rarity, GameData_CrateRewardParameters.ChanceOfLowestCard );
				if( card == null )
				{
					continue;
				}
				reward.Card = new Card( card.Id, UnityEngine.Random.Range( counts[2 * (int)rarity], counts[2 * (int)rarity + 1] + 1 ) );
			}
			rewards.Add( reward );
		}
		return rewards;
	}

	/// <summary>
	/// Call once the costs are loaded. After that, ValidateCRC fails if the open duration or a
	/// purchase cost changes.
	/// </summary>
	public void InitialiseCRC()
	{
		_crc = CalculateCRC();
	}

	private int CalculateCRC()
	{
		uint crc = 0;
		StringUID.InitiliseCRCGeneration( ref crc );
		StringUID.CRCGenerationAddInt( OpenDuration, ref crc );
		foreach( CrateArenaData data in CrateArenaData )
		{
			StringUID.CRCGenerationAddInt( data.PurchaseCost, ref crc );
		}
		StringUID.FinaliseCRCGeneration( ref crc );
		return (int)crc;
	}

	public bool ValidateCRC()
	{
		return _crc == CalculateCRC();
	}
}
