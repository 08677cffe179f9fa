using System;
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

	[Fact]
	public void AClanLoadsByIdAndByPlayerAsOneObject()
	{
		TestGame.Start("loader");
		string leader = NewId("leader");
		Clan clan = Create(leader, NewId("Lancers"));

		ClanServerRequest_Load byId = ServerAPI_Clan.LoadClan(clan.Information.Id);
		ClanServerRequest_LoadFromPlayer byPlayer = ServerAPI_Clan.LoadPlayerClan(leader);
		ClanServerRequest_LoadFromPlayer none = ServerAPI_Clan.LoadPlayerClan(NewId("nobody"));
		ClanServerRequest_Load missing = ServerAPI_Clan.LoadClan("no-such-clan");
		Frames();
		Assert.Same(clan, byId.Result);
		Assert.Same(clan, byPlayer.Result);
		Assert.Equal(ClanServerRequest_Base.LoadState.Complete, none.State);
		Assert.Null(none.Result);
		Assert.Null(missing.Result);

		Clan.ClearClans();
		ClanServerRequest_Load again = ServerAPI_Clan.LoadClan(clan.Information.Id);
		Frames();
		Assert.NotSame(clan, again.Result);
		Assert.Equal(clan.Information.Name, again.Result.Information.Name);
	}

	[Fact]
	public void SearchesFindAllByNameAndWithSpace()
	{
		TestGame.Start("searcher");
		string prefix = Guid.NewGuid().ToString("N");
		Clan alpha = Create(NewId("a"), prefix + "Alpha");
		Clan beta = Create(NewId("b"), prefix + "Beta");
		ClanServerRequest_SearchBase all = ServerAPI_Clan.SearchForClan("", 1000);
		ClanServerRequest_SearchBase byName = ServerAPI_Clan.SearchForClan(prefix + "Al", 10);
		ClanServerRequest_SearchBase nothing = ServerAPI_Clan.SearchForClan(prefix + "Zed", 10);
		Frames();
		Assert.True(all.NumResults >= 2);
		Assert.Equal(1, byName.NumResults);
		Assert.Same(alpha, byName.GetResult(0));
		Assert.Equal(ClanServerRequest_Base.LoadState.Complete, nothing.State);
		Assert.Equal(0, nothing.NumResults);

		// A full clan is not offered to those looking for space.
		for (int i = 1; i < ServerAPI_Clan.MaxMembers; i++)
		{
			beta.Management.Apply(NewId("member"));
		}
		Frames(2 * ServerAPI_Clan.MaxMembers);
		Assert.Equal(ServerAPI_Clan.MaxMembers, beta.Information.NumMembers);
		beta.Management.Apply(NewId("late"));
		Frames();
		Assert.Equal(ServerAPI_Clan.MaxMembers, beta.Information.NumMembers);
		ClanServerRequest_SearchBase withSpace = ServerAPI_Clan.SearchForClanWithSpace(1000);
		Frames();
		Assert.Contains(alpha, Results(withSpace));
		Assert.DoesNotContain(beta, Results(withSpace));
	}

	static System.Collections.Generic.List<Clan> Results(ClanServerRequest_SearchBase search)
	{
		System.Collections.Generic.List<Clan> results = new System.Collections.Generic.List<Clan>();
		for (int i = 0; i < search.NumResults; i++)
		{
			results.Add(search.GetResult(i));
		}
		return results;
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
