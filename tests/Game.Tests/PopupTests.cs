using System;
using UnityEngine;
using Xunit;

public class PopupTests
{
	[Fact]
	public void PopupsShowOneAtATimeAndRewardsTickUp()
	{
		Player player = TestGame.LoadPlayer("popups-" + Guid.NewGuid().ToString("N"));
		Singleton<PopupQueue>.Destroy();
		Singleton<PopupQueue>.Create();
		PopupQueue queue = Singleton<PopupQueue>.Instance;
		PlayerLevelupChecker levelUp = new PlayerLevelupChecker();
		ArenaPromotionChecker promotion = new ArenaPromotionChecker();

		player.PlayerInfo.AddXPWithTicker(25);
		levelUp.Update();
		promotion.DisplayPopup();
		queue.Update();
		Assert.True(GUIHelper.IsUIVisble("PlayerPromote"));
		Assert.Equal(2, player.PlayerInfo.LevelCollected);
		queue.Update();
		Assert.False(GUIHelper.IsUIVisble("TheaterPromote"));
		GUIHelper.SetUIVisible("PlayerPromote", false);
		queue.Update();
		Assert.True(GUIHelper.IsUIVisble("TheaterPromote"));
		GUIHelper.SetUIVisible("TheaterPromote", false);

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
