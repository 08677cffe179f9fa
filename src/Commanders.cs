/*
 * Acts as the game's top-level Game subclass, filling the base lifecycle hooks with this game's
 * own managers, states, data tables, entity plugins, UI mappings and controller actions. Start
 * attaches handlers for platform-user, focus and player-id changes, loads local options and enters
 * the startup-alert state. Each frame, GameUpdate checks for a clock jump, runs automation and the
 * base update, then ticks the game managers unless a network error is showing. The two focus
 * handlers share the focusDueToKeyboard flag: the focus-loss handler writes it and the focus-gain
 * handler reads it.
 */
using UnityEngine;
using System;
using PlayerId;
using DeltaDNASystem;

/// <summary>
/// Contains game and state-related functions of the game.
/// </summary>
public class Commanders : Game
{
    /// <summary>
    /// Server for development testing.
    /// </summary>
    public string DevelopmentServer;

    /// <summary>
    /// To allow steam within the Unity editor.
    /// </summary>
    public bool EnableSteamInEditor = false;

    /// <summary>
    /// Platforms that run at half frame rate.
    /// </summary>
    public DrPlatform.DrPlatformType[] HalfFrameRatePlatforms;

    /// <summary>
    /// Loses focus do to virtual keyboard
    /// </summary>
    private bool focusDueToKeyboard = false;

    /// <summary>
    /// Event that is called when the game starts.
    /// </summary>
    protected override void Start()
    {
        // Base start-up runs before any handler is attached, any option is loaded or any state is
        // switched.
        base.Start();
        // Any change of platform user sends the flow back to the startup-alert state, with no
        // further checks.
        OnPlatformUserChanged += Commanders_OnPlatformUserChanged;
        // Focus loss and focus gain work as a pair: the loss handler records whether an Xbox
        // virtual keyboard took focus, and the gain handler uses that record to skip part of its
        // refresh.
        OnGainedFocus += Commanders_OnGainedFocus;
        OnLostFocus += Commanders_OnLostFocus;

        // This is a static event on PlayerId, and the handler ignores null accounts. It switches
        // to Connecting only when an existing player id is replaced by a different one.
        PlayerId.PlayerId.OnPlayerIdChanged += OnPlayerIdChanged;

        // Local options are loaded before automation is set up and before the first state switch,
        // so both see the loaded values.
        Options.LoadLocal();

        Automation.Setup();

        // The startup-alert state is the entry point of the flow. A platform-user change and a
        // clock jump detected on mobile both switch back to this same state.
        GameState.Switch<GameState_ShowStartupAlerts>();
    }

    /// <summary>
    /// Event that is called when the application loses focus.
    /// </summary>
    private void Commanders_OnLostFocus()
    {
        // The focus event is sent before the keyboard check, on every platform.
        FocusEvent.Send(false);
        // On Xbox, an active virtual keyboard takes focus away from the game. A null LastKeyboard,
        // an inactive keyboard or any other platform all take the else branch.
        if(DrPlatform.CurrentPlatform == DrPlatform.DrPlatformType.XBOXONE && DrKeyboard_XBO.LastKeyboard != null &&  DrKeyboard_XBO.LastKeyboard.active)
        {
            // Read by Commanders_OnGainedFocus. When it is true, regaining focus after typing
            // skips the chat-permission reset and the clan-history refresh.
            focusDueToKeyboard = true;
        }
        else
        {
            // This is cleared on every other focus loss, so a true value left by an earlier
            // keyboard session cannot carry over.
            focusDueToKeyboard = false;
        }

        // Local notifications are refreshed each time focus is lost. DestroyManagers does the same
        // before tearing managers down.
        NotificationSystem.Instance.RefreshLocalNotifications();
    }

    /// <summary>
    /// Resets any cached managers when the game is reset
    /// </summary>
    public override void ResetManagers()
    {
        // Base managers are reset first, then this game's managers.
        base.ResetManagers();

        // These managers are reset in place rather than destroyed and recreated, so their Instance
        // references stay valid.
        ClanView.Instance.Reset();
        ClanSearch.Instance.Reset();
        Leaderboard.Instance.Reset();
        TimeManager.Instance.Reset();
        PlayerManager.Instance.Reset();
        TutorialManager.Instance.Reset();
        // Clearing this flag matters because GameUpdate skips all per-frame manager updates while
        // it is true.
        NetworkErrorHandling.Instance.IsDisplayingError = false;

        // The static clan and player caches are emptied, so data from before the reset is not
        // served afterwards.
        Clan.ClearClans();
        PlayerCache.Clear();
    }

    /// <summary>
    /// Event that is called when the application gains focus.
    /// </summary>
    private void Commanders_OnGainedFocus()
    {
        // The focus-gained event is sent before any of the checks below, so it fires even when no
        // player is ready.
        FocusEvent.Send(true);
        // The display-name refresh runs only when a default player exists and is Ready, and never
        // in the Unity editor. The mobile time-jump check further down does not depend on this
        // condition.
        if(PlayerManager.Instance != null && PlayerManager.Instance.DefaultPlayer != null && PlayerManager.Instance.DefaultPlayer.Ready && !Application.isEditor)
        {
            if(DrPlatform.CurrentPlatform == DrPlatform.DrPlatformType.XBOXONE)
            {
                // On each focus gain, the player's display name is set again from the platform
                // account's alias. An alias that changed while the game was in the background is
                // therefore applied.
                UserAccount xboxAccount = PlayerIdManager.Instance.CurrentAccount.GetUserAccount(AccountType.XboxLive);
                PlayerManager.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(xboxAccount.Alias);
                // When focus was lost to the Xbox virtual keyboard, only the name is refreshed
                // here. Chat permissions and clan history are left untouched.
                if(!focusDueToKeyboard)
                {
                    XBOChatPermissions.Reset();
                    
                    // Both the clan and its history are checked for null, because a player may not
                    // belong to a clan.
                    if(PlayerManager.Instance.DefaultPlayer.Clan != null && PlayerManager.Instance.DefaultPlayer.Clan.History != null)
                    {
                        PlayerManager.Instance.DefaultPlayer.Clan.History.RefreshOnFocus();
                    }
                }
            }
            else if(DrPlatform.CurrentPlatform == DrPlatform.DrPlatformType.PS4)
            {
                // The PS4 branch takes the alias from the PSN account.
                UserAccount psnAccount = PlayerIdManager.Instance.CurrentAccount.GetUserAccount(AccountType.PSN);
                PlayerManager.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(psnAccount.Alias);
            }
            else if(DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.Steam))
            {
                UserAccount steamAccount = PlayerIdManager.Instance.CurrentAccount.GetUserAccount(AccountType.Steam);
                // The Steam, Google and iOS branches leave the name unchanged when the current
                // account has no linked user account of that type.
                if(steamAccount != null)
                {
                    PlayerManager.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(steamAccount.Alias);
                }
            }
            else if(DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.Google))
            {
                UserAccount googleAccount = PlayerIdManager.Instance.CurrentAccount.GetUserAccount(AccountType.GooglePlay);
                if(googleAccount != null)
                {
                    PlayerManager.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(googleAccount.Alias);
                }
            }
            else if(DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.iOS))
            {
                UserAccount gameCenterAccount = PlayerIdManager.Instance.CurrentAccount.GetUserAccount(AccountType.GameCenter);
                if(gameCenterAccount != null)
                {
                    PlayerManager.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(gameCenterAccount.Alias);
                }
            }
        }

        // On mobile, a clock change made while the app was in the background is checked here,
        // whether or not a player is ready.
        if(DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.Mobile))
        {
            // When we gain focus check if the system time looks funny. Stop everything and start the flow up again
            if (ServerAPI_Time.CheckTimeJump())
            {
                // Shutdown is called before the switch, so the whole flow restarts from the
                // startup-alert state rather than resuming mid-flow.
                GameState.Shutdown();
                GameState.Switch<GameState_ShowStartupAlerts>();
            }
        }
    }

	/// <summary>
	/// A null account is ignored. While the account-conflict state is current, that state handles
	/// the new account itself. Otherwise the game switches to Connecting only when a default player
	/// with a non-empty id exists and that id differs from the new one. For example, "A" to "B"
	/// reconnects, while "A" to "A" and "" to "B" do nothing.
	/// </summary>
	private void OnPlayerIdChanged(PlayerAccount newAccount)
	{
		if (newAccount != null)
		{
			// The current state is compared with the registered AccountConflict instance by
			// reference. For this to work, SetupStates must have registered that state.
			if (GameState.Current == GameState.Instance<GameState_AccountConflict>())
			{
				GameState.Instance<GameState_AccountConflict>().OnPlayerIdChanged(newAccount);
			}
			else
			{
				string oldPlayerId = string.Empty;

				if (PlayerManager.Instance != null && PlayerManager.Instance.DefaultPlayer != null)
				{
					oldPlayerId = PlayerManager.Instance.DefaultPlayer.Id;
				}
				
				// An empty oldPlayerId means no player has loaded yet. In that case the normal
				// startup flow is left to continue.
				if (!string.IsNullOrEmpty(oldPlayerId) && oldPlayerId != newAccount.Id)
				{
					GameState.Switch<GameState_Connecting>();
				}
			}
		}
	}

    /// <summary>
    /// Event that is called when the platform user has changed.
    /// </summary>
    private void Commanders_OnPlatformUserChanged()
    {
        GameState.Switch<GameState_ShowStartupAlerts>();
    }

    /// <summary>
    /// Create all the game managers.
    /// </summary>
    protected override void CreateManagers()
    {
        // Base managers are created first, so the managers below can rely on them.
        base.CreateManagers();

        // Code elsewhere in this class reaches these singletons through their Instance accessors,
        // for example in ResetManagers and GameUpdate. Those paths therefore need this method to
        // have run.
        Singleton<NetworkErrorHandling>.Create();
        Singleton<TimeManager>.Create();
        Singleton<CardManager>.Create();
        Singleton<PlayerManager>.Create();
        Singleton<DefaultProfilePictures>.Create();
        Singleton<MatchMakingManager>.Create();
        Singleton<ProjectileManager>.Create();
        Singleton<EffectManager>.Create();
        Singleton<BattleInputManager>.Create();
        Singleton<ArenaLogicManager>.Create();
        Singleton<BattleEnvironmentManager>.Create();
        Singleton<BattleManager>.Create();
        Singleton<CrateManager>.Create();
        Singleton<PurchasableCardManager>.Create();
        Singleton<DeltaDNALogin>.Create();
        Singleton<ClanView>.Create();
        Singleton<ClanSearch>.Create();
        Singleton<PlayerClanState>.Create();
        Singleton<PlayerBattleHistory>.Create();
        Singleton<Leaderboard>.Create();
        Singleton<PlayerModifications>.Create();
        Singleton<TutorialManager>.Create();
        Singleton<PlatformControllerDisplay>.Create();
        Singleton<AchievementManager>.Create();
        Singleton<TextFilterSystem>.Create();
        Singleton<GUIParticleController>.Create();
        Singleton<PopupQueue>.Create();
        Singleton<CommandPointsPopupManager>.Create();
        Singleton<UnitInformationManager>.Create();
        Singleton<ValueTickerManager>.Create();
        Singleton<RewardAnimationManager>.Create();
        // AppRatingManager is created through its own static factory rather than
        // Singleton<>.Create. DestroyManagers still removes it with
        // Singleton<AppRatingManager>.Destroy.
        AppRatingManager.CreateAppRatingManager();
        Singleton<NotificationSystem>.Create();
        Singleton<DrHaptics.HapticsManager>.Create();
    }

    /// <summary>
    /// Destroy all the game managers.
    /// </summary>
    protected override void DestroyManagers()
    {
        // Notifications are refreshed while NotificationSystem still exists, because it is
        // destroyed further down in this method.
        NotificationSystem.Instance.RefreshLocalNotifications();

        // The destruction order is not the exact reverse of the creation order. When adding a
        // manager, place its Destroy call with care about which managers it uses while being torn
        // down.
        Singleton<UnitInformationManager>.Destroy();
        Singleton<GUIParticleController>.Destroy();
        Singleton<TextFilterSystem>.Destroy();
        Singleton<AchievementManager>.Destroy();
        Singleton<PlatformControllerDisplay>.Destroy();
        Singleton<TutorialManager>.Destroy();
        Singleton<PlayerModifications>.Destroy();
        Singleton<Leaderboard>.Destroy();
        Singleton<PlayerBattleHistory>.Destroy();
        Singleton<PlayerClanState>.Destroy();
        Singleton<ClanView>.Destroy();
        Singleton<ClanSearch>.Destroy();
        Singleton<DeltaDNALogin>.Destroy();
        Singleton<PurchasableCardManager>.Destroy();
        Singleton<CrateManager>.Destroy();
        Singleton<BattleManager>.Destroy();
        Singleton<BattleEnvironmentManager>.Destroy();
        Singleton<ArenaLogicManager>.Destroy();
        Singleton<BattleInputManager>.Destroy();
        Singleton<EffectManager>.Destroy();
        Singleton<ProjectileManager>.Destroy();
        Singleton<MatchMakingManager>.Destroy();
        Singleton<PlayerManager>.Destroy();
        Singleton<DefaultProfilePictures>.Destroy();
        Singleton<CardManager>.Destroy();
        Singleton<TimeManager>.Destroy();
        Singleton<NetworkErrorHandling>.Destroy();
        Singleton<PopupQueue>.Destroy();
        Singleton<CommandPointsPopupManager>.Destroy();
        Singleton<ValueTickerManager>.Destroy();
        Singleton<RewardAnimationManager>.Destroy();
        Singleton<AppRatingManager>.Destroy();
        Singleton<NotificationSystem>.Destroy();
        Singleton<DrHaptics.HapticsManager>.Destroy();

        // Base managers are destroyed last, mirroring base.CreateManagers running first.
        base.DestroyManagers();
    }

    /// <summary>
    /// Updates the specified elapsed time.
    /// </summary>
    /// <param name="elapsedTime">The elapsed time.</param>
    protected override void GameUpdate(float elapsedTime)
    {
        // The clock is checked every frame. A detected jump reports FailedToSyncTime through the
        // error handler, whereas on mobile a jump found at focus gain restarts the flow instead.
        if(ServerAPI_Time.CheckTimeJump())
        {
            NetworkErrorHandling.Instance.DisplayConnectionIssue(NetworkErrorHandling.ConnectionIssue.FailedToSyncTime, "Time jump detected");
        }

        // Automation is advanced before the base update, so anything it drives is applied within
        // the same frame.
        Automation.Update(elapsedTime);

        // The base update runs even while a network error is displayed. Only the game-specific
        // updates below are gated.
        base.GameUpdate(elapsedTime);

        // While an error is showing, clan, leaderboard, popup, reward and UI ticking all pause.
        // ResetManagers clears this flag.
        if (!NetworkErrorHandling.Instance.IsDisplayingError)
        {
            ClanView.Instance.Update();
            ClanSearch.Instance.Update();
            Leaderboard.Instance.OnUpdate();
            PlayerModifications.Instance.OnUpdate();
            PlayerMetrics.FrameUpdate(elapsedTime);
            Singleton<GUIParticleController>.Instance.OnUpdate(elapsedTime);
            Singleton<CommandPointsPopupManager>.Instance.OnUpdate(elapsedTime);
            ServerAPI_Clan.UpdateClans();
            PlayerCache.Update();
            Singleton<PopupQueue>.Instance.Update();
            Singleton<ValueTickerManager>.Instance.UpdateManager(elapsedTime);
            Singleton<RewardAnimationManager>.Instance.Update();
            // GUIPlayerDeck.Instance is assigned in SetupUIObjects, so this call needs the UI
            // objects to be set up first.
            GUIPlayerDeck.Instance.UpdateComingSoonCards();
        }
    }

    /// <summary>
    /// Setup all the game states.
    /// </summary>
    protected override void SetupStates()
    {
        // Base states are registered before this game's states.
        base.SetupStates();

        // Register the various game states
        GameState.Register<GameState_FrontEnd>();
        // This class switches to ShowStartupAlerts and Connecting, and looks up the
        // AccountConflict instance, so all three must stay registered here.
        GameState.Register<GameState_ShowStartupAlerts>();
        GameState.Register<GameState_WaitForSignIn>();
        GameState.Register<GameState_Connecting>();
        GameState.Register<GameState_DeterminePort>();
        GameState.Register<GameState_SyncTime>();
        GameState.Register<GameState_VACAuthenticate>();
        GameState.Register<GameState_UITesting>();
        GameState.Register<GameState_DownloadData>();
        GameState.Register<GameState_LoggingIn>();
        GameState.Register<GameState_LoadingPlayerClan>();
        GameState.Register<GameState_LoadBattleHistory>();
        GameState.Register<GameState_CheckABDataSet>();
        GameState.Register<GameState_LoadDeck>();
        GameState.Register<GameState_DeckManagement>();
        GameState.Register<GameState_CheckMatchToJoin>();
        GameState.Register<GameState_MatchMaking>();
        GameState.Register<GameState_Battle>();
        GameState.Register<GameState_WatchReplay>();
        GameState.Register<GameState_MatchMakingTesting>();
        GameState.Register<GameState_AccountConflict>();
        GameState.Register<GameState_Test>();
        GameState.Register<GameState_Tools>();
    }

    /// <summary>
    /// Registers all game data.<br />
    /// Note that the order of this initialisation is important.
    /// </summary>
    protected override void RegisterData()
    {
        // Base data is registered first. The ordering rule stated above applies to the game tables
        // that follow.
        base.RegisterData();

        GameData<GameData_Achievements>.Register();
        GameData<GameData_CardStatDisplay>.Register();
        GameData<GameData_BattleParameters>.Register();
        GameData<GameData_Rarity>.Register();
        GameData<GameData_UnitStatIncrease>.Register();
        GameData<GameData_Cards>.Register();
        GameData<GameData_LocalAI>.Register();
        GameData<GameData_PlayerXP>.Register();
        GameData<GameData_Clan>.Register();
        GameData<GameData_Taunts>.Register();
        GameData<GameData_Towers>.Register();
        GameData<GameData_Leaderboard>.Register();
        GameData<GameData_Location>.Register();
        GameData<GameData_MatchMaking>.Register();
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

        // Curve tables are registered after all game tables.
        CurveData<CurveData_SuppliesForGold>.Register();
        CurveData<CurveData_SuppliesGoldCost>.Register();
        CurveData<CurveData_TimeGoldCost>.Register();

        // The text-filter data is added by file name only, with no typed GameData wrapper.
        GameDataManager.Instance.RegisterAdditionalFile("TextFilter");
    }

    /// <summary>
    /// Registers the plugins.
    /// </summary>
    protected override void RegisterPlugins() 
    {
        // Base plugins are registered first.
        base.RegisterPlugins();

        // Register all the plugins
        EntityPluginDefinition<WorldPositionDefinition>.Register<WorldPosition>("WorldPosition");
        // Each call pairs a definition type with its runtime plugin type under a string key. Every
        // key here is spelled the same as its plugin class.
        EntityPluginDefinition<LevelPluginDefinition>.Register<LevelPlugin>("LevelPlugin");
        EntityPluginDefinition<AIAgentDefinition>.Register<AIAgent>("AIAgent");
        EntityPluginDefinition<ArenaUnlockDefinition>.Register<ArenaUnlock>("ArenaUnlock");
        EntityPluginDefinition<ArmourDefinition>.Register<Armour>("Armour");
        EntityPluginDefinition<BaseplateDefinition>.Register<Baseplate>("Baseplate");
        EntityPluginDefinition<BuffPluginDefinition>.Register<BuffPlugin>("BuffPlugin");
        EntityPluginDefinition<CamoDefinition>.Register<Camo>("Camo");
        EntityPluginDefinition<CommandPointGeneratorDefinition>.Register<CommandPointGenerator>("CommandPointGenerator");
        EntityPluginDefinition<CostDefinition>.Register<Cost>("Cost");
        EntityPluginDefinition<DamageDefinition>.Register<Damage>("Damage");
        EntityPluginDefinition<DeathDamageDefinition>.Register<DeathDamage>("DeathDamage");
        EntityPluginDefinition<DeployDefinition>.Register<Deploy>("Deploy");
        EntityPluginDefinition<ExclusionRegionDefinition>.Register<ExclusionRegion>("ExclusionRegion");
        EntityPluginDefinition<FortifyDefinition>.Register<Fortify>("Fortify");
        EntityPluginDefinition<GUIDisplayDefinition>.Register<GUIDisplay>("GUIDisplay");
        EntityPluginDefinition<GUITauntDefinition>.Register<GUITaunt>("GUITaunt");
        EntityPluginDefinition<HealthDefinition>.Register<Health>("Health");
        EntityPluginDefinition<ModelDefinition>.Register<Model>("Model");
        EntityPluginDefinition<MovementDefinition>.Register<Movement>("Movement");
        EntityPluginDefinition<OwnerDefinition>.Register<Owner>("Owner");
        EntityPluginDefinition<PanjandrumDefinition>.Register<Panjandrum>("Panjandrum");
        EntityPluginDefinition<PayloadDefinition>.Register<Payload>("Payload");
        EntityPluginDefinition<RarityDefinition>.Register<Rarity>("Rarity");
        EntityPluginDefinition<ReleaseDateDefinition>.Register<ReleaseDate>("ReleaseDate");
        EntityPluginDefinition<RevealDefinition>.Register<Reveal>("Reveal");
        EntityPluginDefinition<SecondaryDamageDefinition>.Register<SecondaryDamage>("SecondaryDamage");
        EntityPluginDefinition<SecondaryShooterDefinition>.Register<SecondaryShooter>("SecondaryShooter");
        EntityPluginDefinition<SecondaryTargetingDefinition>.Register<SecondaryTargeting>("SecondaryTargeting");
        EntityPluginDefinition<ShooterDefinition>.Register<Shooter>("Shooter");
        EntityPluginDefinition<SpawnerDefinition>.Register<Spawner>("Spawner");
        EntityPluginDefinition<StatsDisplayDefinition>.Register<StatsDisplay>("StatsDisplay");
        EntityPluginDefinition<TargetingDefinition>.Register<Targeting>("Targeting");
        EntityPluginDefinition<TowerDefinition>.Register<Tower>("Tower");
        EntityPluginDefinition<UnitShieldDefinition>.Register<UnitShield>("UnitShield");
    }

    /// <summary>
    /// Setup all user interface objects.
    /// </summary>
    public override void SetupUIObjects()
    {
        // Base UI objects are set up before this game's mappings.
        base.SetupUIObjects();

        // Register the various user interface objects
        UIVariableMappingManager.RegisterInterfaceMapping("Version", new GUIVersion());
        // The assignment inside each call stores the new object in its static Instance and
        // registers that same object. Objects created without an Instance assignment, such as
        // GUIVersion, can only be reached through the mapping.
        UIVariableMappingManager.RegisterInterfaceMapping("MatchMaking", GUIMatchMaking.Instance = new GUIMatchMaking());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleState", new GUIBattleState());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleMessages", new GUIBattleMessages());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleDebug", new GUIBattleDebug());
        UIVariableMappingManager.RegisterInterfaceMapping("ReplayControls", new GUIReplayControls());
        UIVariableMappingManager.RegisterInterfaceMapping("FreeCrate", GUIFreeCrate.Instance = new GUIFreeCrate());
        UIVariableMappingManager.RegisterInterfaceMapping("PromoCrate", GUIPromoCrate.Instance = new GUIPromoCrate());
        UIVariableMappingManager.RegisterInterfaceMapping("PromoCrate2", GUIPromoCrate2.Instance = new GUIPromoCrate2());
        UIVariableMappingManager.RegisterInterfaceMapping("ReinforcementsCrate", GUIReinforcementsCrate.Instance = new GUIReinforcementsCrate());
        UIVariableMappingManager.RegisterInterfaceMapping("RankedBattleButton", GUIRankedBattleButton.Instance = new GUIRankedBattleButton());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerDeck", GUIPlayerDeck.Instance = new GUIPlayerDeck());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleDeck", GUIBattleDeck.Instance = new GUIBattleDeck());
        UIVariableMappingManager.RegisterInterfaceMapping("ContextMessage", UIContextMessage.Instance = new UIContextMessage());
        UIVariableMappingManager.RegisterInterfaceMapping("CrateManager", GUICrateManager.Instance = new GUICrateManager());
        UIVariableMappingManager.RegisterInterfaceMapping("CardDiscoveryManager", GUICardDiscoveryManager.Instance = new GUICardDiscoveryManager());
        // Player-info and card-information mappings are registered by their own static methods
        // rather than with a single name here.
        GUIPlayerInfoManager.RegisterUIMappings();
        UIVariableMappingManager.RegisterInterfaceMapping("IAPManager", GUIIAPManager.Instance = new GUIIAPManager());
        UIVariableMappingManager.RegisterInterfaceMapping("PurchasableCardManager", GUIPurchasableCardManager.Instance = new GUIPurchasableCardManager());
        GUICardInformation.RegisterUIMappings();
        UIVariableMappingManager.RegisterInterfaceMapping("ClanMenu", GUIClanMenu.Instance = new GUIClanMenu());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanMembers", GUIClanMembers.Instance = new GUIClanMembers());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanCreation", GUIClanCreation.Instance = new GUIClanCreation());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanSearch", GUIClanSearch.Instance = new GUIClanSearch());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanHistory", GUIClanHistory.Instance = new GUIClanHistory());
        UIVariableMappingManager.RegisterInterfaceMapping("DebugSettings", new GUIDebugSettings());
        UIVariableMappingManager.RegisterInterfaceMapping("ArenaManager", GUIArenaManager.Instance = new GUIArenaManager());
        UIVariableMappingManager.RegisterInterfaceMapping("ConsoleFrontEnd", GUIConsoleFrontEnd.Instance = new GUIConsoleFrontEnd());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanBattle", GUIClanBattle.Instance = new GUIClanBattle());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleHistoryManager", GUIBattleHistoryManager.Instance = new GUIBattleHistoryManager());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanDonations", GUIClanDonations.Instance = new GUIClanDonations());
        UIVariableMappingManager.RegisterInterfaceMapping("BattleTauntManager", GUIBattleTauntManager.Instance = new GUIBattleTauntManager());
        UIVariableMappingManager.RegisterInterfaceMapping("Options", new GUIOptions());
        UIVariableMappingManager.RegisterInterfaceMapping("Leaderboard", GUILeaderboard.Instance = new GUILeaderboard());
        UIVariableMappingManager.RegisterInterfaceMapping("Tutorial", GUITutorial.Instance = new GUITutorial());
        UIVariableMappingManager.RegisterInterfaceMapping("PlatformControllerDisplay", GUIPlatformControllerDisplay.Instance = new GUIPlatformControllerDisplay());
        UIVariableMappingManager.RegisterInterfaceMapping("Platform", new GUIPlatform());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerLevelup", new GUIPlayerLevelup());
        UIVariableMappingManager.RegisterInterfaceMapping("AccountConflict", GUIAccountConflict.Instance = new GUIAccountConflict());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerRenaming", GUIPlayerRenaming.Instance = new GUIPlayerRenaming());
        UIVariableMappingManager.RegisterInterfaceMapping("ClanCustomisationEditor", GUIClanCustomisationEditor.Instance = new GUIClanCustomisationEditor());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerPurchase", new GUIPlayerPurchase());
        UIVariableMappingManager.RegisterInterfaceMapping("StorePurchase", new GUIStorePurchase());
        UIVariableMappingManager.RegisterInterfaceMapping("TutorialHighlight", new GUITutorialHighlight());
        UIVariableMappingManager.RegisterInterfaceMapping("TutorialState", new GUITutorialState());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerSearchTool", GUIPlayerSearchTool.Instance = new GUIPlayerSearchTool());
        UIVariableMappingManager.RegisterInterfaceMapping("ToolManager", GUIToolManager.Instance = new GUIToolManager());
        UIVariableMappingManager.RegisterInterfaceMapping("BackupTool", GUIBackupTool.Instance = new GUIBackupTool());
        UIVariableMappingManager.RegisterInterfaceMapping("DatabaseViewer", GUIDatabaseViewer.Instance = new GUIDatabaseViewer());
        UIVariableMappingManager.RegisterInterfaceMapping("ToolsUtils", new GUIToolsUtils());
        UIVariableMappingManager.RegisterInterfaceMapping("PlayerAccount", new GUIPlayerAccount());
        UIVariableMappingManager.RegisterInterfaceMapping("DefaultProfilePicturesManager", GUIDefaultProfilePicturesManager.Instance = new GUIDefaultProfilePicturesManager());
    }

    public override void SetupActionMappings()
    {
        // Base actions are mapped before the game's cursor and rotate axes.
        base.SetupActionMappings();

        // Each world-cursor axis reads the left stick, the d-pad and a pair of arrow keys. For the
        // X axis the pair is left and right, and for the Y axis it is up and down.
        Controller.ControllerActionAxis xAxis = Controller.ControllerActionManager.Instance.CreateAxisMapping("WorldCursorX");
        Controller.ControllerActionAxis yAxis = Controller.ControllerActionManager.Instance.CreateAxisMapping("WorldCursorY");
        xAxis.MapAxis(Controller.Axis.LeftXAxis);
        xAxis.MapAxis(Controller.Axis.DPadXAxis);
        xAxis.MapKeys(KeyCode.LeftArrow, KeyCode.RightArrow);
        yAxis.MapAxis(Controller.Axis.LeftYAxis);
        yAxis.MapAxis(Controller.Axis.DPadYAxis);
        yAxis.MapKeys(KeyCode.UpArrow, KeyCode.DownArrow);

        // Unit rotation is mapped to the right stick's X axis only, with no keys.
        Controller.ControllerActionAxis rotateAxis = Controller.ControllerActionManager.Instance.CreateAxisMapping("UnitRotate", true, 100.0f);
        rotateAxis.MapAxis(Controller.Axis.RightXAxis);

        // The vector mapping combines the two axes created above, so they must exist before this
        // call.
        Controller.ControllerActionManager.Instance.CreateVectorMapping("WorldCursor", xAxis, yAxis);
    }
}
