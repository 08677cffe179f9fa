using UnityEngine;

/// <summary>
/// Starts what the game's start makes, in its order: the managers, then the data tables.
/// </summary>
public static class TestGame
{
	public static void Start(string userId)
	{
		Game.Instance = new GameObject("Game").AddComponent<Game>();
		ServerAPI_Connection.Connect(userId);
		Singleton<GameDataManager>.Create();
		Singleton<NetworkErrorHandling>.Create();
		Singleton<CardManager>.Create();
		Singleton<PlayerManager>.Create();
		Singleton<PlayerManager>.Instance.Reset();
		Singleton<MatchMakingManager>.Create();
		Singleton<ProjectileManager>.Create();
		Singleton<BattleInputManager>.Create();
		Singleton<EffectManager>.Create();
		Singleton<ArenaLogicManager>.Create();
		Singleton<BattleEnvironmentManager>.Create();
		Singleton<BattleManager>.Create();
		Singleton<CrateManager>.Create();
		Singleton<PurchasableCardManager>.Create();
		Singleton<DeltaDNASystem.DeltaDNALogin>.Create();
		Singleton<PlayerBattleHistory>.Create();
		Singleton<Leaderboard>.Create();
		Singleton<LocalisationManager>.Create();
		Singleton<TutorialManager>.Create();
		Singleton<PopupQueue>.Create();
		Singleton<ValueTickerManager>.Create();
		Singleton<RewardAnimationManager>.Create();
		Singleton<GUIParticleController>.Create();
		Singleton<AchievementManager>.Create();

		GameData<GameData_SoundDefinitions>.Register();
		GameData<GameData_Achievements>.Register();
		GameData<GameData_CardStatDisplay>.Register();
		GameData<GameData_BattleParameters>.Register();
		GameData<GameData_Rarity>.Register();
		GameData<GameData_Cards>.Register();
		GameData<GameData_LocalAI>.Register();
		GameData<GameData_PlayerXP>.Register();
		GameData<GameData_Clan>.Register();
		GameData<GameData_Towers>.Register();
		GameData<GameData_Leaderboard>.Register();
		GameData<GameData_Location>.Register();
		GameData<GameData_CrateRewardParameters>.Register();
		GameData<GameData_CrateSlots>.Register();
		GameData<GameData_Crates>.Register();
		GameData<GameData_CrateBattleRewardOrder>.Register();
		GameData<GameData_IAPs>.Register();
		GameData<GameData_PurchasableCardEpochs>.Register();
		GameData<GameData_PurchasableCardDefinitions>.Register();
		GameData<GameData_PurchasableCardFrequencies>.Register();
		GameData<GameData_PurchasableCardSlots>.Register();
		GameData<GameData_PurchasableCardPeriods>.Register();
		GameData<GameData_Arena>.Register();
		GameData<GameData_StartingParameters>.Register();
		GameData<GameData_ConfigurationParameters>.Register();
		CurveData<CurveData_TimeGoldCost>.Register();
		UIVariableMappingManager.RegisterInterfaceMapping("CardInformation", GUICardInformation.Instance = new GUICardInformation());
		UIVariableMappingManager.RegisterInterfaceMapping("PlayerInfoManager", GUIPlayerInfoManager.Instance = new GUIPlayerInfoManager());
	}

	/// <summary>
	/// Loads the player as the default player, frame by frame, until its profile is ready.
	/// </summary>
	public static Player LoadPlayer(string playerId)
	{
		Start(playerId);
		Player player = Singleton<PlayerManager>.Instance.AddPlayer();
		player.Id = playerId;
		player.Load();
		for (int frame = 0; frame < 10 && player.State != Player.DataState.Error && !(player.Ready && player.State == Player.DataState.Loaded && frame > 2); frame++)
		{
			player.UpdateState();
		}
		return player;
	}
}
