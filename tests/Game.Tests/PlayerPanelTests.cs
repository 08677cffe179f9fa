/*
 * Drives the player info panels against a shared test game. Each test loads new profiles under
 * unique ids. It then alternates actions with calls to Frames, which steps clan updates and the
 * player cache so that loads and requests resolve before labels and states are read. Panels are
 * queried by string keys through GetLabel, GetState, GetValue and GetObject. Changes made through
 * ExecuteFunction are checked both on the panel and on the underlying clan or player. The renaming
 * test polls the screen's submission state instead of stepping frames.
 */
using System;
using System.Threading;
using Xunit;

public class PlayerPanelTests
{
	/// <summary>
	/// Appends a GUID without dashes, so each call yields a distinct id and tests don't share
	/// stored profiles.
	/// </summary>
	static string NewId(string name)
	{
		return name + "-" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Each pass advances clan requests first and then the player cache; the tests rely on three
	/// passes by default, or more where noted, for pending work to settle.
	/// </summary>
	static void Frames(int count = 3)
	{
		for (int i = 0; i < count; i++)
		{
			ServerAPI_Clan.UpdateClans();
			PlayerCache.Update();
		}
	}

	[Fact]
	public void ThePanelShowsTheLocalTheEnemyAIAndAViewedPlayer()
	{
		string otherId = NewId("viewed");
		// Loaded only so its profile is stored for the viewed-panel lookup further down.
		TestGame.LoadPlayer(otherId);
		Player player = TestGame.LoadPlayer(NewId("local"));
		// 25 XP from level 1 reaches level 2, which the Level label reads below as "Level 2".
		player.PlayerInfo.AddXP(25);
		ClanServerRequest_Create clan = ServerAPI_Clan.CreateClan(player.Id, "Foxes", "", 3, 0, true, false, "");
		Frames();
		// Before any local player is set, no name change is asked for.
		Assert.Equal("Disabled", new GUIPlayerInfoManager().GetState("NeedToChangePlayerName"));
		// Unlike the throwaway instance above, the shared instance is the one the three panels are
		// set on and later read from.
		GUIPlayerInfoManager panels = GUIPlayerInfoManager.Instance;
		panels.SetLocalPlayer(player);
		panels.SetEnemyAI(GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial1"));
		panels.SetViewedPlayer(PlayerCache.GetOrAddPlayer(otherId));
		// These frames let the viewed player's cached profile and the clan data load before any
		// panel is read.
		Frames();

		GUIPlayerInfo local = (GUIPlayerInfo)panels.GetObject("LocalPlayer", 0);
		Assert.Equal("Level 2", local.GetLabel("Level"));
		Assert.Equal("Foxes", local.GetLabel("ClanName"));
		Assert.Equal("Leader", local.GetState("ClanRank"));
		Assert.Equal("Enabled", local.GetState("IsInMyClan"));
		// 500 is the starting supplies of a new profile.
		Assert.Equal("500", ((GUIPlayerCurrency)local.GetObject("PlayerCurrency", 0)).GetLabel("Supplies"));
		GUIClan clanPanel = (GUIClan)local.GetObject("Clan", 0);
		// The leader is the clan's only member, so the members label is a single id followed by
		// its rank.
		Assert.Equal(player.Id + " Leader", clanPanel.GetLabel("Members"));

		GUIPlayerInfo enemy = (GUIPlayerInfo)panels.GetObject("EnemyPlayer", 0);
		Assert.Equal("Sergeant Drill", enemy.GetLabel("Name"));
		Assert.Equal("Enabled", enemy.GetState("IsAIPlayer"));
		// The enemy's colour steers away from the local clan's.
		Assert.Equal(3f, local.Customisation.GetValue("Colour"));
		Assert.Equal(0f, enemy.Customisation.GetValue("Colour"));

		GUIPlayerInfo viewed = (GUIPlayerInfo)panels.GetObject("ViewedPlayer", 0);
		Assert.Equal(otherId, viewed.GetLabel("PlayerId"));
		Assert.Equal("Disabled", viewed.GetState("IsInClan"));
		// A newly loaded profile has fought no battles, so the count reads "0".
		Assert.Equal("0", ((GUIPlayerStats)viewed.GetObject("PlayerStats", 0)).GetLabel("BattleCount"));
	}

	[Fact]
	public void ClanMembersAreRankedAndKickedFromThePanelWhenTheViewersRankAllows()
	{
		// Both profiles are stored before the leader loads, so the leader's clan can take them in
		// by id.
		string memberId = NewId("member"), elderId = NewId("elder");
		TestGame.LoadPlayer(memberId);
		TestGame.LoadPlayer(elderId);
		Player leader = TestGame.LoadPlayer(NewId("leader"));
		ServerAPI_Clan.CreateClan(leader.Id, "Wolves", "", 0, 0, true, false, "");
		Frames();
		Clan clan = leader.Clan;
		clan.Management.Apply(memberId);
		clan.Management.Apply(elderId);
		clan.Management.Promote(elderId, "Elder");
		// Six frames give the apply and promote requests time to settle before the cache is
		// cleared.
		Frames(6);
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		// With the cache cleared, the panel must load the member again rather than reuse an entry
		// from before the clan changes.
		PlayerCache.Clear();
		GUIPlayerInfo panel = new GUIPlayerInfo();
		panel.SetPlayerId(memberId);
		Frames();
		// Viewed by the leader, the last player loaded, a plain member can be promoted but has no
		// lower rank to be demoted to.
		Assert.Equal("Enabled", panel.GetState("CanPromote"));
		Assert.Equal("Disabled", panel.GetState("CanDemote"));
		panel.ExecuteFunction("Promote");
		Frames();
		Assert.Equal("Elder", panel.GetState("ClanRank"));
		// Log.During captures the output of the kick, so the event line can be checked below.
		string log = Log.During(() => panel.ExecuteFunction("KickPlayer"));
		Frames();
		Assert.Contains("DDNA event kickedClan", log);
		Assert.Null(clan.Members.GetMember(memberId));

		// An elder may not touch the leader.
		Player elder = TestGame.LoadPlayer(elderId);
		Frames();
		// With the elder now loaded, the panel is pointed at the leader, who outranks the elder.
		panel.SetPlayerId(leader.Id);
		Frames();
		Assert.Equal("Disabled", panel.GetState("CanKick"));
		Assert.Equal("Disabled", panel.GetState("CanDemote"));
		// The kick is still attempted, to show it is refused and not only hidden; the leader stays
		// in the elder's view of the clan.
		panel.ExecuteFunction("KickPlayer");
		Frames();
		Assert.NotNull(elder.Clan.Members.GetMember(leader.Id));
	}

	[Fact]
	public void TheLevelUpShowsTheTowersAndTheHistoryListsPurchases()
	{
		Player player = TestGame.LoadPlayer(NewId("levels"));
		// One level up, so the current and previous levels read "Level 2" and "Level 1".
		player.PlayerInfo.AddXP(25);
		player.Purchases.AddIAPPurchase("Premium01");
		// The same product bought twice forms one history entry with a count of 2.
		player.Purchases.AddIAPPurchase("Premium01");
		GUIPlayerLevelup levelup = new GUIPlayerLevelup();
		Assert.Equal("Level 2", levelup.GetLabel("CurrentLevel"));
		Assert.Equal("Level 1", levelup.GetLabel("PreviousLevel"));
		Assert.True(levelup.GetValue("TowerInfo") > 0);
		Assert.True(levelup.GetValue("WarshipInfo") > 0);
		Assert.NotNull(levelup.GetObject("TowerInfo", 0));

		// A second level up shows the new level's stats.
		string firstStat = ((UIMappings)levelup.GetObject("TowerInfo", 0)).GetLabel("Value");
		// 50 more XP reaches level 3, and the same levelup object reports it without being
		// rebuilt.
		player.PlayerInfo.AddXP(50);
		Assert.Equal("Level 3", levelup.GetLabel("CurrentLevel"));
		Assert.True(levelup.GetValue("TowerInfo") > 0);
		Assert.NotEqual(firstStat, ((UIMappings)levelup.GetObject("TowerInfo", 0)).GetLabel("Value"));

		GUIPlayerInfo panel = new GUIPlayerInfo();
		panel.SetPlayer(player);
		UIMappings history = (UIMappings)panel.GetObject("PlayerPurchaseData", 0);
		Assert.Equal(1f, history.GetValue("PurchaseEntry"));
		GUIPlayerPurchaseEntry entry = (GUIPlayerPurchaseEntry)history.GetObject("PurchaseEntry", 0);
		Assert.Equal("Premium01", entry.GetLabel("Name"));
		Assert.Equal("2", entry.GetLabel("Count"));
	}

	/// <summary>
	/// Types a name and presses Create. It then polls in 1 ms sleeps, at most 1000 times, while the
	/// submission is in flight, and returns the result state. The assertion fails if the submission
	/// never finished.
	/// </summary>
	static string Rename(GUIPlayerRenaming screen, string name)
	{
		screen.SetLabel("Name", name);
		screen.ExecuteFunction("Create");
		for (int wait = 0; wait < 1000 && screen.GetState("NameInSubmission") == "Enabled"; wait++)
		{
			Thread.Sleep(1);
		}
		Assert.Equal("Disabled", screen.GetState("NameInSubmission"));
		return screen.GetState("NameWasCreated");
	}

	[Fact]
	public void ANameIsFilteredCheckedAndSavedWithOneResultAPress()
	{
		Player player = TestGame.LoadPlayer(NewId("renamer"));
		GUIPlayerRenaming screen = new GUIPlayerRenaming();
		// Each press yields one result state: two characters are too few, and the next two names
		// are each refused with their own state.
		Assert.Equal("NeedMoreCharacters", Rename(screen, "ab"));
		Assert.Equal("Profanity", Rename(screen, "DamnFine"));
		Assert.Equal("Rookie", Rename(screen, "Rookie"));
		// A random suffix keeps the accepted name from clashing with names stored by earlier runs.
		string alias = "Maverick" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Assert.Equal("WasCreated", Rename(screen, alias));
		Assert.Equal(alias, player.PlayerInfo.DisplayName);
		// Advancing time lets the result state fall back to Default after being shown.
		UnityEngine.Time.Advance(0.1f);
		Assert.Equal("Default", screen.GetState("NameWasCreated"));

		// Searching for the new name finds this player, so the name was saved where searches read
		// it; five updates let the request complete.
		PlayerSearchRequest search = new PlayerSearchRequest(alias, PlayerId.PlayerRequest_UpdateDefaultInfos.DefaultAccountType);
		for (int frame = 0; frame < 5; frame++)
		{
			search.Update();
		}
		Assert.Equal(player.Id, search.GetResults()[0].Id);
	}
}
