using System;
using System.Linq;
using PlayerIOClient;
using Xunit;

public class ClanTests
{
	static string NewId(string name)
	{
		return name + "-" + Guid.NewGuid().ToString("N");
	}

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
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		GUIClanCreation screen = new GUIClanCreation();
		string name = NewId("Raiders");
		screen.SetLabel("Name", name);
		screen.SetValue("InviteOnly", 1);
		string log = Log.During(() => screen.ExecuteFunction("Create"));
		Frames();
		Assert.Equal(50, player.Currency.Premium);
		Assert.Contains("transactionName=purchase_alliance", log);
		Assert.Equal(name, player.Clan.Information.Name);
		Assert.True(player.Clan.Information.InviteOnly);
		Assert.Equal(ClanMember.Rank.Leader, player.ClanMemberInfo.MemberRank);

		// In a clan already: nothing is paid, and a second clan is refused by the server too.
		screen.ExecuteFunction("Create");
		Assert.Equal(50, player.Currency.Premium);
		ClanServerRequest_Create second = ServerAPI_Clan.CreateClan(player.Id, "Other", "", 0, 0, true, false, "");
		Frames();
		Assert.Equal(ClanServerRequest_Base.LoadState.Error, second.State);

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
			ServerAPI_Clan.UpdateClans();
			ClanSearch.Instance.Update();
			PlayerCache.Update();
		}
	}

	static UIMappings Entry(UIMappings screen, string list, int index)
	{
		return (UIMappings)screen.GetObject(list, index);
	}

	[Fact]
	public void APlayerFindsAndJoinsAClanWhoseLeaderKicksThemAndDisbandsIt()
	{
		string prefix = Guid.NewGuid().ToString("N");
		string leaderId = NewId("chief");
		Player joiner = TestGame.LoadPlayer(NewId("joiner"));
		Clan open = Create(leaderId, prefix + "Open");
		Create(NewId("guard"), prefix + "Closed", false, true);
		Clan full = Create(NewId("crowd"), prefix + "Full");
		for (int i = 1; i < ServerAPI_Clan.MaxMembers; i++)
		{
			full.Management.Apply(NewId("member"));
		}
		Frames(2 * ServerAPI_Clan.MaxMembers);

		// By name: an invite-only clan refuses; a full one isn't offered to those looking for space.
		GUIClanSearch search = GUIClanSearch.Instance;
		search.SetLabel("Name", prefix + "Cl");
		search.ExecuteFunction("SearchByName");
		ScreenFrames();
		Assert.Equal(1f, search.GetValue("Results"));
		search.ExecuteFunction("Apply");
		ScreenFrames();
		Assert.Null(joiner.Clan);
		search.ExecuteFunction("SearchWithSpace");
		ScreenFrames();
		Assert.Contains(Enumerable.Range(0, (int)search.GetValue("Results")), i => Entry(search, "Results", i).GetLabel("Name") == prefix + "Open");
		Assert.DoesNotContain(Enumerable.Range(0, (int)search.GetValue("Results")), i => Entry(search, "Results", i).GetLabel("Name") == prefix + "Full");
		search.SetLabel("Name", prefix + "Op");
		search.ExecuteFunction("SearchByName");
		ScreenFrames();
		search.ExecuteFunction("Apply");
		ScreenFrames();
		Assert.Same(open, joiner.Clan);
		Assert.Equal(prefix + "Open", GUIClanMenu.Instance.GetLabel("Name"));
		Assert.Equal(2f, GUIClanMembers.Instance.GetValue("Members"));

		// The leader kicks the joiner from the members list, and disbands the clan.
		Player leader = TestGame.LoadPlayer(leaderId);
		Assert.Equal(open.Information.Id, leader.Clan.Information.Id);
		Entry(GUIClanMembers.Instance, "Members", 1).ExecuteFunction("KickPlayer");
		ScreenFrames();
		Assert.Equal(1f, GUIClanMenu.Instance.GetValue("Members"));
		Assert.EndsWith(joiner.Id + " was kicked", GUIClanHistory.Instance.GetLabel("Entries"));
		GUIClanMenu.Instance.ExecuteFunction("Disband");
		ScreenFrames();
		Assert.Null(leader.Clan);
		Assert.Equal(string.Empty, GUIClanMenu.Instance.GetLabel("Name"));
	}

	/// <summary>
	/// A new player who joins the clan now.
	/// </summary>
	static Player Join(string clanId, string id)
	{
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		Player player = TestGame.LoadPlayer(id);
		ClanServerRequest_Load clan = ServerAPI_Clan.LoadClan(clanId);
		Frames();
		clan.Result.Management.Apply(id);
		Frames();
		return player;
	}

	static void Request(Player player, string cardId)
	{
		new GUICard { Card = player.GetOwnedCard(cardId) }.ExecuteFunction("RequestDonation");
	}

	[Fact]
	public void CardRequestsWaitForTheirCooldownAndMembersGiveWithinTheLimit()
	{
		string giverId = NewId("giver"), firstId = NewId("first"), secondId = NewId("second");
		TestGame.Start(giverId);
		Clan clan = Create(giverId, NewId("Donors"));
		StorageCache record = ServerAPI_Storage.LoadData("ClanDonations", clan.Information.Id + "-" + firstId);
		try
		{
			// Right after joining, no request; an hour on, one; a second waits out the cooldown,
			// then replaces the first.
			Player first = Join(clan.Information.Id, firstId);
			Request(first, "Rocket");
			Assert.False(ServerAPI_Storage.LoadData("ClanDonations", record.DatabaseObject.Key).DatabaseObject.ExistsInDatabase);
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(1));
			Request(first, "Rocket");
			Request(first, "MediumTank");
			Assert.Equal("Rocket", ServerAPI_Storage.LoadData("ClanDonations", record.DatabaseObject.Key).DatabaseObject.GetString("CardId"));
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(9));
			Request(first, "MediumTank");
			DatabaseObject request = ServerAPI_Storage.LoadData("ClanDonations", record.DatabaseObject.Key).DatabaseObject;
			Assert.Equal("MediumTank", request.GetString("CardId"));
			Assert.Equal(1, request.GetInt("Count"));
			Player second = Join(clan.Information.Id, secondId);
			ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(1));
			Request(second, "Bazooka");

			// The giver gives one rare card: the card goes, XP and supplies come; a second rare is
			// past the day's limit, and a filled request takes no more.
			Player giver = TestGame.LoadPlayer(giverId);
			giver.AddCards(new Card("MediumTank", 3), CardStatistics.CardSource.Chest);
			GUIClanDonations donations = GUIClanDonations.Instance;
			donations.ExecuteFunction("Refresh");
			Assert.Equal(2f, donations.GetValue("Requests"));
			int index = Entry(donations, "Requests", 0).GetLabel("PlayerId") == firstId ? 0 : 1;
			Entry(donations, "Requests", index).ExecuteFunction("Donate");
			Assert.Equal(3, giver.GetOwnedCard("MediumTank").NumberOfCards);
			Assert.Equal(10, giver.PlayerInfo.XP);
			Assert.Equal(550, giver.Currency.Supplies);
			Assert.Equal(1, giver.PlayerClanData.DonationsGiven);
			Assert.Equal("1/1", Entry(donations, "Requests", index).GetLabel("Received"));
			Entry(donations, "Requests", 1 - index).ExecuteFunction("Donate");
			Assert.Equal(1, giver.GetOwnedCard("Bazooka").NumberOfCards);
			Entry(donations, "Requests", index).ExecuteFunction("Donate");
			Assert.Equal(3, giver.GetOwnedCard("MediumTank").NumberOfCards);

			// The card reaches the requester when they look at the requests.
			first = TestGame.LoadPlayer(firstId);
			GUIClanDonations.Instance.ExecuteFunction("Refresh");
			Assert.Equal(2f, GUIClanDonations.Instance.GetValue("Requests"));
			Assert.Equal(2, first.GetOwnedCard("MediumTank").NumberOfCards);
		}
		finally
		{
			ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		}
	}

	[Fact]
	public void MembersApplyAreAcceptedRankedKickedAndTheClanIsEditedAndDisbanded()
	{
		TestGame.Start("manager");
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		string leader = NewId("leader"), bob = NewId("bob"), carol = NewId("carol");
		Clan clan = Create(leader, NewId("Guards"), false);

		// A clan that isn't open keeps an applicant until accepted; the request is reported.
		string log = Log.During(() => clan.Management.Apply(bob));
		Assert.Contains("DDNA event requestClan", log);
		Frames();
		Assert.Null(clan.Members.GetMember(bob));
		ClanActionRequest_AcceptPlayer accepted = clan.Management.Accept(bob);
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
		Frames(10);
		Assert.Equal("Renamed", clan.Information.Name);
		Assert.Equal("new words", clan.Information.Description);
		Assert.Equal(400, clan.Information.RatingRequired);
		Assert.Equal("US", clan.Rating.LocationId);
		clan.Management.Apply(carol);
		Frames();
		Assert.Null(clan.Members.GetMember(carol));

		clan.Management.Kick(bob);
		Frames();
		Assert.Null(clan.Members.GetMember(bob));
		Assert.Contains(bob + " was kicked", clan.History.Entries);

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
		DateTime end = DateTime.Now.AddSeconds(60);
		while (!log.Contains("Clan Test Finished") && DateTime.Now < end)
		{
			log += Log.During(() => { test.Update(0.1f); ServerAPI_Clan.UpdateClans(); });
			System.Threading.Thread.Sleep(20);
		}
		Assert.Contains("Clan Test Finished", log);
	}
}
