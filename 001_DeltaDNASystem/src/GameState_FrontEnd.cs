/// <summary>
/// The front end: its screens show, the day's login is counted (which starts the analytics), a
/// merge of accounts that waits is resolved first, and the next tutorial starts. While it is current, the crates' timers, the card shop and the achievements run.
/// </summary>
public class GameState_FrontEnd : GameState
{
	public override void Activate()
	{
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
	}
}
