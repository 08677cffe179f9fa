using System;
using UnityEngine;
using Xunit;

public class PopupTests
{
	[Fact]
	public void PopupsShowOneAtATimeAndRewardsTickUp()
	{
		Player player = TestGame.LoadPlayer("popups-" + Guid.NewGuid().ToString("N"));

		// At the front end, a level reached and an arena promotion show their popups once each,
		// one at a time.
		GUIHelper.SetUIVisible("PlayerPromote", false);
		GUIHelper.SetUIVisible("CardPromote", false);
		GUIHelper.SetUIVisible("TheaterPromote", false);
		player.PlayerInfo.AddXPWithTicker(25);
		player.PlayerRating.RatingValue = 300;
		Assert.Contains("UI PlayerPromote shown", Log.During(() => EngineLoop.RunFrame(0.1f)));
		Assert.Equal(2, player.PlayerInfo.LevelCollected);
		EngineLoop.RunFrame(0.1f);
		Assert.False(GUIHelper.IsUIVisble("TheaterPromote"));
		GUIHelper.SetUIVisible("PlayerPromote", false);
		EngineLoop.RunFrame(0.1f);
		EngineLoop.RunFrame(0.1f);
		Assert.True(GUIHelper.IsUIVisble("TheaterPromote"));
		Assert.False(player.PlayerRating.PendingArenaPromotion);
		GUIHelper.SetUIVisible("TheaterPromote", false);
		Assert.DoesNotContain("Promote shown", Log.During(() => EngineLoop.RunFrame(0.1f)));

		// A card found shows in the card-unlock popup.
		player.AddCards(new Card("Bunker", 1), CardStatistics.CardSource.Chest);
		Assert.True(GUIHelper.IsUIVisble("CardUnlock"));
		Assert.Equal("Bunker", ((GUICard)GUICardDiscoveryManager.Instance.GetObject("LastDiscovered", 0)).Card.Id);

		// The supplies counter waits for its reward particle to arrive, then counts up.
		ValueTickerManager tickers = Singleton<ValueTickerManager>.Instance;
		player.Currency.AddSuppliesWithTicker(100);
		Assert.Equal(500f, tickers.GetTickerValue(RewardAnimationManager.RewardType.Supplies));
		new GameObject("Reward").AddComponent<GUIRewardAnimation>().Launch();
		for (int frame = 0; frame < 40; frame++)
		{
			if (frame == 10)
			{
				Assert.Equal(500f, tickers.GetTickerValue(RewardAnimationManager.RewardType.Supplies));
			}
			Singleton<GUIParticleController>.Instance.OnUpdate(0.05f);
			Singleton<RewardAnimationManager>.Instance.Update();
			tickers.UpdateManager(0.05f);
		}
		Assert.False(tickers.TickerExists(RewardAnimationManager.RewardType.Supplies));
		Assert.Equal(600, player.Currency.Supplies);
	}
}
