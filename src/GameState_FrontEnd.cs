/// <summary>
/// The front end: its screens show, the day's login is counted (which starts the analytics), a
/// merge of accounts that waits is resolved first, and the next tutorial starts. While it is
/// current, the crates' timers, the card shop and the achievements run, and a level reached or an
/// arena promotion waiting queues its popup, which is no longer waiting once shown.
/// </summary>
public class GameState_FrontEnd : GameState
{
	private PopupQueue _popups;
	private PlayerLevelupChecker _levelupChecker;
	private ArenaPromotionChecker _arenaPromotionChecker;

	public override void Activate()
	{
		if( _popups != Singleton<PopupQueue>.Instance )
		{
			_popups = Singleton<PopupQueue>.Instance;
			_levelupChecker = new PlayerLevelupChecker();
			_arenaPromotionChecker = new ArenaPromotionChecker();
		}
		GUIHelper.SetUIVisible( "FrontEnd", true );
		GUIHelper.SetUIVisible( "BattleHome", true );
		PlayerMetrics.HomeStateUpdate();
		if( GameState.Instance<GameState_AccountConflict>().IsMergeWaiting )
		{
			GameState.Switch<GameState_AccountConflict>();
			return;
		}
		Singleton<TutorialManager>.Instance.StartTutorial();
	}

	public override void Deactivate()
	{
		GUIHelper.SetUIVisible( "BattleHome", false );
		GUIHelper.SetUIVisible( "FrontEnd", false );
	}

	public override void Update( float elapsedTime )
	{
		Singleton<CrateManager>.Instance.Update();
		Singleton<PurchasableCardManager>.Instance.Update();
		Singleton<AchievementManager>.Instance.Update();
		_levelupChecker.Update();
		PlayerRating rating = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating;
		if( rating.PendingArenaPromotion && GUIHelper.IsUIVisble( _arenaPromotionChecker.PopupName ) )
		{
			rating.PendingArenaPromotion = false;
		}
		else if( rating.PendingArenaPromotion )
		{
			_arenaPromotionChecker.DisplayPopup();
		}
	}
}
