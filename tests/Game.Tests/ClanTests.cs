/*
 * Tests clans through the server API and the clan screens. Clan requests are read after a few
 * calls to UpdateClans, and screens after a few engine frames. The tests cover creating a clan
 * through the screen, searching and joining, card requests with their cooldown, and the donation
 * limits per request and per day. They also cover accepting, ranking, kicking, editing and
 * disbanding members, and running the scripted clan test. Ids and names carry a Guid so players
 * and clans stay apart, and tests that move the server time set it back in a finally block.
 */
using System;
using System.Linq;
using PlayerIOClient;
using Xunit;

public class ClanTests
{
	static string NewId(string name)
	{
		// The Guid suffix keeps this player or clan apart from those made by other tests or runs.
		return name + "-" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Each call moves pending clan requests forward; by default a result is read after three
	/// calls.
	/// </summary>
	static void Frames(int count = 3)
	{
		for (int i = 0; i < count; i++)
		{
			ServerAPI_Clan.UpdateClans();
		}
	}

	static Clan Create(string leaderId, string name, bool open = true, bool inviteOnly = false)
	{
		ClanServerRequest_Create request = ServerAPI_Clan.CreateClan(leaderId, name, "d", 0, 0, open, inviteOnly, "GB");
		Frames();
		return request.Result;
	}

	[Fact]
	public void TheCreationScreenPaysAndCreatesAndAPlayerKeepsTheirClan()
	{
		Player player = TestGame.LoadPlayer(NewId("leader"));
		// Once the delayed init has run, analytics events are logged at once, so the purchase
		// transaction appears in the captured log.
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		GUIClanCreation screen = new GUIClanCreation();
		string name = NewId("Raiders");
		screen.SetLabel("Name", name);
		screen.SetValue("InviteOnly", 1);
		string log = Log.During(() => screen.ExecuteFunction("Create"));
		Frames();
		// After the clan is created, the player has 50 premium left.
		Assert.Equal(50, player.Currency.Premium);
		Assert.Contains("transactionName=purchase_alliance", log);
		Assert.Equal(name, player.Clan.Information.Name);
		Assert.True(player.Clan.Information.InviteOnly);
		Assert.Equal(ClanMember.Rank.Leader, player.ClanMemberInfo.MemberRank);

		// In a clan already: nothing is paid, and a second clan is refused by the server too.
		screen.ExecuteFunction("Create");
		Assert.Equal(50, player.Currency.Premium);
		// Asking the server directly for a second clan for the same leader ends in the Error
		// state.
		ClanServerRequest_Create second = ServerAPI_Clan.CreateClan(player.Id, "Other", "", 0, 0, true, false, "");
		Frames();
		Assert.Equal(ClanServerRequest_Base.LoadState.Error, second.State);

		// Loading another player makes that player the one the screen acts for; with 49 premium,
		// the not-enough-currency popup shows and nothing is spent.
		Player poor = TestGame.LoadPlayer(NewId("poor"));
		poor.Currency.Premium = 49;
		screen.ExecuteFunction("Create");
		Assert.True(GUIHelper.IsUIVisble("NotEnoughCurrency"));
		Assert.Null(poor.Clan);
		Assert.Equal(49, poor.Currency.Premium);
	}

	static void ScreenFrames(int count = 3)
	{
		for (int i = 0; i < count; i++)
		{
			UnityEngine.EngineLoop.RunFrame(0.1f);
		}
	}

	static UIMappings Entry(UIMappings screen, string list, int index)
	{
		return (UIMappings)screen.GetObject(list, index);
	}

	[Fact]
	public void APlayerFindsAClanAndJoinsItShowingTheirRankAtOnce()
	{
		string prefix = Guid.NewGuid().ToString("N");
		Player joiner = TestGame.LoadPlayer(NewId("joiner"));
		Clan open = Create(NewId("chief"), prefix + "Open");
		Clan full = Create(NewId("crowd"), prefix + "Full");
		// Starting at 1 counts the leader, so these applications fill the clan to MaxMembers.
		for (int i = 1; i < ServerAPI_Clan.MaxMembers; i++)
		{
			full.Management.Apply(NewId("member"));
		}
		// Two update calls per member give every application time to finish.
		Frames(2 * ServerAPI_Clan.MaxMembers);

		// A full clan isn't offered to those looking for space; by name, the player finds one.
		GUIClanSearch search = GUIClanSearch.Instance;
		search.ExecuteFunction("SearchWithSpace");
		ScreenFrames();
		// The Results value is the number of entries, and each entry is read by its index for its
		// Name label.
		Assert.Contains(Enumerable.Range(0, (int)search.GetValue("Results")), i => Entry(search, "Results", i).GetLabel("Name") == prefix + "Open");
		Assert.DoesNotContain(Enumerable.Range(0, (int)search.GetValue("Results")), i => Entry(search, "Results", i).GetLabel("Name") == prefix + "Full");
		// A partial name is enough, and here it matches only the open clan.
		search.SetLabel("Name", prefix + "Op");
		search.ExecuteFunction("SearchByName");
		ScreenFrames();
		Assert.Equal(1f, search.GetValue("Results"));
		// Apply acts on the single result, and the open clan takes the player in at once.
		search.ExecuteFunction("Apply");
		ScreenFrames();
		Assert.Same(open, joiner.Clan);
		Assert.Equal("Member", ((UIMappings)GUIPlayerInfoManager.Instance.GetObject("LocalPlayer", 0)).GetState("ClanRank"));
		Assert.Equal(prefix + "Open", GUIClanMenu.Instance.GetLabel("Name"));
		// The members list then holds two entries: the chief and the joiner.
		Assert.Equal(2f, GUIClanMembers.Instance.GetValue("Members"));
	}

	/// <summary>
	/// A new player who joins the clan now.
	/// </summary>
	static Player Join(string clanId, string id)
	{
		// Setting the server time to now makes the join happen at the present time, and the later
		// time moves count from it.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		Player player = TestGame.LoadPlayer(id);
		ClanServerRequest_Load clan = ServerAPI_Clan.LoadClan(clanId);
		Frames();
		// The clans made by Create are open, so applying by id makes the player a member.
		clan.Result.Management.Apply(id);
		Frames();
		return player;
	}

	static void Request(Player player, string cardId)
	{
		// A tile for the owned card sends the request, as the card screen would.
		new GUICard { Card = player.GetOwnedCard(cardId) }.ExecuteFunction("RequestDonation");
		Frames();
	}

	static DatabaseObject Stored(string requestKey)
	{
		// Requests are stored in ClanDonations under the key "clan id-player id", as the tests
		// build it.
		return ServerAPI_Storage.LoadData("ClanDonations", requestKey).DatabaseObject;
	}

	/// <summary>
	/// The player's request on the donations screen, read again.
	/// </summary>
	static UIMappings RequestOf(string playerId)
	{
		GUIClanDonations donations = GUIClanDonations.Instance;
		// Refresh rebuilds the Requests list from the latest data; First throws if the player has
		// no request in it.
		donations.ExecuteFunction("Refresh");
		return Enumerable.Range(0, (int)donations.GetValue("Requests")).Select(i => Entry(donations, "Requests", i)).First(entry => entry.GetLabel("PlayerId") == playerId);
	}

	[Fact]
	public void CardRequestsWaitForTheirCooldownAndANewOneFirstDeliversTheOld()
	{
		string giverId = NewId("giver"), firstId = NewId("first");
		TestGame.Start(giverId);
		Clan clan = Create(giverId, NewId("Donors"));
		string key = clan.Information.Id + "-" + firstId;
		try
		{
			// Right after joining, no request; an hour on, none for an epic that the first arena
			// can't receive, then one; a second waits out the cooldown.
			Player first = Join(clan.Information.Id, firstId);
			Request(first, "Rocket");
			Assert.False(Stored(key).ExistsInDatabase);
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(1));
			// Because the stored CardId stays Rocket after the MediumTank request, that request
			// was held back by the cooldown.
			Request(first, "AirStrike");
			Request(first, "Rocket");
			Request(first, "MediumTank");
			Assert.Equal("Rocket", Stored(key).GetString("CardId"));

			// A card given to it, not yet taken in, comes with the requester's next request.
			TestGame.LoadPlayer(giverId);
			RequestOf(firstId).ExecuteFunction("Donate");
			first = TestGame.LoadPlayer(firstId);
			// Nine hours on, the cooldown has passed, and the new request first hands over the
			// Rocket that was given, taking the count to 3.
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(9));
			Request(first, "MediumTank");
			Assert.Equal(3, first.GetOwnedCard("Rocket").NumberOfCards);
			Assert.Equal("MediumTank", Stored(key).GetString("CardId"));
			// The new request begins with Received at 0.
			Assert.Equal(0, Stored(key).GetInt("Received"));

			// The new request counts its givers afresh.
			TestGame.LoadPlayer(giverId);
			RequestOf(firstId).ExecuteFunction("Donate");
			Assert.Equal("1/1", RequestOf(firstId).GetLabel("Received"));
		}
		finally
		{
			ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		}
	}

	static string TotalDonations()
	{
		// The local player's panel holds the stats panel, and that is where TotalDonations is
		// shown.
		GUIPlayerInfo panel = (GUIPlayerInfo)GUIPlayerInfoManager.Instance.GetObject("LocalPlayer", 0);
		return ((GUIPlayerStats)panel.GetObject("PlayerStats", 0)).GetLabel("TotalDonations");
	}

	[Fact]
	public void AMemberGivesToARequestUpToTheRaritysLimitAndInADayUpToTheTablesLimit()
	{
		string giverId = NewId("giver"), farId = NewId("far"), nearId = NewId("near");
		TestGame.Start(giverId);
		Clan clan = Create(giverId, NewId("Givers"));
		// The table's limit is saved so that finally can put it back for other tests.
		int limit = GameData<GameData_Clan>.Instance.DonationGiveLimit;
		try
		{
			// A member of the third arena asks for four rare cards, one of the first for ten commons.
			Player far = Join(clan.Information.Id, farId);
			// A rating of 600 places this member in the third arena.
			far.PlayerRating.RatingValue = 600;
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(1));
			Request(far, "MediumTank");
			Player near = Join(clan.Information.Id, nearId);
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(1));
			Request(near, "Rocket");

			// The giver, of the first arena, gives a common, then one rare to the other request, for
			// XP and supplies, each counted on their panel.
			Player giver = TestGame.LoadPlayer(giverId);
			giver.AddCards(new Card("MediumTank", 3), CardStatistics.CardSource.Chest);
			giver.AddCards(new Card("Rocket", 3), CardStatistics.CardSource.Chest);
			RequestOf(nearId).ExecuteFunction("Donate");
			Assert.Equal("1/10", RequestOf(nearId).GetLabel("Received"));
			RequestOf(farId).ExecuteFunction("Donate");
			// The second Donate to the far request changes nothing: Received stays at 1/4.
			RequestOf(farId).ExecuteFunction("Donate");
			Assert.Equal("1/4", RequestOf(farId).GetLabel("Received"));
			Assert.Equal(3, giver.GetOwnedCard("MediumTank").NumberOfCards);
			Assert.Equal(11, giver.PlayerInfo.XP);
			Assert.Equal(555, giver.Currency.Supplies);
			Assert.Equal("2", TotalDonations());

			// The day's limit holds after a restart (each start reads the table afresh), until the
			// next day.
			GameData<GameData_Clan>.Instance.DonationGiveLimit = 3;
			RequestOf(nearId).ExecuteFunction("Donate");
			RequestOf(nearId).ExecuteFunction("Donate");
			Assert.Equal("2/10", RequestOf(nearId).GetLabel("Received"));
			ScreenFrames();
			TestGame.LoadPlayer(giverId);
			// The restart read the table again, so the lowered limit has to be set once more.
			GameData<GameData_Clan>.Instance.DonationGiveLimit = 3;
			RequestOf(nearId).ExecuteFunction("Donate");
			Assert.Equal("2/10", RequestOf(nearId).GetLabel("Received"));
			// On the next day the same giver may donate again, so the request reaches 3/10 and the
			// total reaches 4.
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddDays(1));
			RequestOf(nearId).ExecuteFunction("Donate");
			Assert.Equal("3/10", RequestOf(nearId).GetLabel("Received"));
			Assert.Equal("4", TotalDonations());
		}
		finally
		{
			// The limit and the server time are put back even if an assert fails.
			GameData<GameData_Clan>.Instance.DonationGiveLimit = limit;
			ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		}
	}

	[Fact]
	public void MembersApplyAreAcceptedRankedKickedAndTheClanIsEditedAndDisbanded()
	{
		TestGame.Start("manager");
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		string leader = NewId("leader"), bob = NewId("bob"), carol = NewId("carol");
		// The last argument false makes this clan one that isn't open.
		Clan clan = Create(leader, NewId("Guards"), false);

		// A clan that isn't open keeps an applicant until accepted; the request is reported.
		string log = Log.During(() => clan.Management.Apply(bob));
		Assert.Contains("DDNA event requestClan", log);
		Frames();
		Assert.Null(clan.Members.GetMember(bob));
		ClanActionRequest_AcceptPlayer accepted = clan.Management.Accept(bob);
		// Carol never applied, so accepting her ends in an error.
		ClanActionRequest_AcceptPlayer stranger = clan.Management.Accept(carol);
		Frames();
		Assert.False(accepted.Error);
		Assert.True(stranger.Error);
		Assert.Equal(ClanMember.Rank.Member, clan.Members.GetMember(bob).MemberRank);
		ClanServerRequest_LoadFromPlayer bobsClan = ServerAPI_Clan.LoadPlayerClan(bob);
		Frames();
		Assert.Same(clan, bobsClan.Result);

		clan.Management.Promote(bob, "CoLeader");
		Frames();
		Assert.Equal(ClanMember.Rank.CoLeader, clan.Members.GetMember(bob).MemberRank);
		// The demotion to Elder takes effect, while the kick aimed at the leader doesn't: the
		// leader stays first in the list.
		clan.Management.Promote(bob, "Elder");
		clan.Management.Kick(leader);
		Frames();
		Assert.Equal(ClanMember.Rank.Elder, clan.Members.GetMember(bob).MemberRank);
		Assert.Equal(ClanMember.Rank.Leader, clan.Members.GetLeader().MemberRank);
		Assert.Equal(leader, clan.Members.GetMember(0).PlayerId);

		clan.Management.SetName("Renamed");
		clan.Management.SetDescription("new words");
		clan.Management.SetRequiredRating(400);
		clan.Management.ChangeLocation("US");
		clan.Management.SetInviteOnly(true);
		// Ten update calls give the five edits time to finish.
		Frames(10);
		Assert.Equal("Renamed", clan.Information.Name);
		Assert.Equal("new words", clan.Information.Description);
		Assert.Equal(400, clan.Information.RatingRequired);
		Assert.Equal("US", clan.Rating.LocationId);
		// With the clan invite-only, Carol's application doesn't make her a member.
		clan.Management.Apply(carol);
		Frames();
		Assert.Null(clan.Members.GetMember(carol));

		clan.Management.Kick(bob);
		Frames();
		Assert.Null(clan.Members.GetMember(bob));
		// The kick is written to the clan's history as "<id> was kicked".
		Assert.Contains(bob + " was kicked", clan.History.Entries);

		// After disbanding, no actions are left in progress, and loading the clan by id or by its
		// leader gives null.
		log = Log.During(() => clan.Management.Disband());
		Frames();
		Assert.Contains("DDNA event leaveClan", log);
		Assert.Equal(0, clan.ActionList.NumberOfActionsInProgress);
		ClanServerRequest_Load gone = ServerAPI_Clan.LoadClan(clan.Information.Id);
		ClanServerRequest_LoadFromPlayer leaderless = ServerAPI_Clan.LoadPlayerClan(leader);
		Frames();
		Assert.Null(gone.Result);
		Assert.Null(leaderless.Result);
	}

	[Fact]
	public void TheAutomatedClanTestRunsItsWholeScript()
	{
		TestGame.LoadPlayer(NewId("automation"));
		AutomatedTest_Clan test = new AutomatedTest_Clan();
		test.Activate();
		string log = "";
		// The loop polls for up to 60 s of wall-clock time, adding each step's log output until
		// the finish message appears, with a 20 ms sleep between steps.
		DateTime end = DateTime.Now.AddSeconds(60);
		while (!log.Contains("Clan Test Finished") && DateTime.Now < end)
		{
			log += Log.During(() => { test.Update(0.1f); ServerAPI_Clan.UpdateClans(); });
			System.Threading.Thread.Sleep(20);
		}
		Assert.Contains("Clan Test Finished", log);
	}
}
