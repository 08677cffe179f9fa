/*
 * Exposes one player's or one local AI's data to the UI as states, labels, values, functions and
 * child objects, each dispatched by an integer id cast to a private enum. SetPlayer and SetAI pick
 * the subject and clear each other's field, so at most one of _player and _ai is set. SetPlayer
 * also passes the player to the stats, currency, purchase and clan sub-mappings that
 * GetPlayerObject hands out. Labels and the data state count the handler as live when an AI is set
 * or the player is Loaded or Saving. Promote, demote and kick go through the Can checks, which
 * compare clan ranks with the local default player's.
 */
using System;
using UnityEngine;

/*
	PlayerInfo UI Mapping
*/
public class GUIPlayerInfo : UIMappings
{
	public const string MappingCategory = "PlayerInfo";
	/// <summary>
	/// Serves as the value table of the ClanRank state, whose result is MemberRank.ToString(), so
	/// each entry has to be a rank name.
	/// </summary>
	public static string[] ClanRanks = {"Leader", "CoLeader", "Elder", "Member"};
	
	// Labels
	private static readonly int _sXPOutofFormat = StringUID.GenerateUID("Player_XPOutOfFormat");
	private static readonly int _sXPMax = StringUID.GenerateUID("Player_XPMax");
	private static readonly int _sLevelFormat = StringUID.GenerateUID("Player_Level");
	private static readonly int _sClanTransfer = StringUID.GenerateUID("AlliancePromoteConfirmation_Message");

	/// <summary>
	/// After SetPlayer or SetAI at most one of _player and _ai is non-null; when both are null
	/// there is no subject.
	/// </summary>
	private Player _player = null;
	private LocalAIDefinition _ai = null;
	private GUIPlayerStats _playerStats = new GUIPlayerStats();
	private GUIPlayerCurrency _playerCurrency = new GUIPlayerCurrency();
	private GUIPlayerPurchaseData _playerPurchaseData = new GUIPlayerPurchaseData();
	private GUIClan _clan = new GUIClan();

	#region public Methods
	public static void RegisterUIMappings()
	{
		GUIPlayerInfo mapping = new GUIPlayerInfo();
		mapping.RegisterMappings(MappingCategory);
	}
	
	public GUIPlayerInfo() 
	{ 
		// There is one table per States member, in declaration order. Entry 4 is ClanRanks for
		// States.ClanRank and every other state is boolean, so a new state needs a table at the
		// same position.
		AddStates(typeof(States), new []{UIMappings.BooleanStates, UIMappings.BooleanStates, UIMappings.BooleanStates, UIMappings.BooleanStates, ClanRanks, UIMappings.BooleanStates, UIMappings.BooleanStates, UIMappings.BooleanStates}, GetState);
		AddLabels(typeof(Labels), GetLabel);
		AddValues(typeof(Values), GetValues);
		AddFunctions(typeof(Functions), ExecuteFunction);
		AddObjects(typeof(PlayerObjects), GetPlayerObject);
	}

	public void SetPlayer(Player player)
	{
		// Clearing the AI makes the player the only subject. A null player leaves no subject, so
		// the data state goes Disabled and every label comes back empty.
		_ai = null;
		_player = player;
		if (player != null)
		{
			_clan.ClanObject = player.Clan;
		}
		else
		{
			_clan.ClanObject = null;
		}
		// Each sub-mapping receives the same player, null included.
		_playerCurrency.SetPlayer(player);
		_playerStats.SetPlayer(_player);
		_playerPurchaseData.SetPlayer(player);
	}
	
	public void SetAI(LocalAIDefinition ai)
	{
		// Only the subject and the clan are reset here; the stats, currency and purchase mappings
		// keep the player they were last given.
		_player = null;
		_ai = ai;
		_clan.ClanObject = null;
	}
	
	public void SetPlayerId(string id, Clan clanObject = null)
	{
		//Get the player
		Player player = PlayerCache.GetOrAddPlayer(id);
		// The clan is set on the cached player before SetPlayer, so _clan takes it as ClanObject.
		// Without a clanObject, the player's existing clan is used.
		if(player != null && clanObject != null)
			player.SetClan(clanObject);
		
		SetPlayer(player);
	}

	public Player PlayerObject { get { return _player; } }
	public GUIClanCustomisation Customisation { get { return _clan.Customisation; } }
	#endregion
	
	#region internal Methods
	private enum Functions : int
	{
		ViewPlayer = 0,
		ViewClan = 1,
		Promote = 2,
		Demote = 3,
		KickPlayer = 4,
		ShowGamerCard = 5,
		PromoteFromTools = 6,
		DemoteFromTools = 7,
		KickPlayerFromTools = 8
	}

	private enum PlayerObjects : int
	{
		PlayerStats = 0,
		Clan,
		PlayerCurrency,
		PlayerPurchaseData
	}

	/// <summary>
	/// index is not used. id selects one of four sub-mappings, and an unknown id returns null.
	/// </summary>
	private UIObjectInterface GetPlayerObject(Int32 id, Int32 index)
	{
		UIObjectInterface listObject = null;
		switch((PlayerObjects)(id))
		{
		case PlayerObjects.PlayerStats:
			listObject = _playerStats;
			break;
		case PlayerObjects.PlayerPurchaseData:
			listObject = _playerPurchaseData;
			break;
		case PlayerObjects.PlayerCurrency:
			listObject = _playerCurrency;
			break;
		case PlayerObjects.Clan:
			if (_player != null)
			{
				// The clan is refreshed on every fetch, so a clan given to the player after
				// SetPlayer still reaches the UI. With an AI subject, ClanObject stays null from
				// SetAI.
				_clan.ClanObject = _player.Clan;
			}
			listObject = _clan;
			break;
		}
		return listObject;
	}

	private void ExecuteFunction(Int32 id)
	{
		switch ((Functions)id)
		{
		case Functions.ViewPlayer:
			// Copies this subject into the manager's viewed-player slot.
			GUIPlayerInfoManager.Instance.SetViewedPlayer(_player);
			break;
		case Functions.ViewClan:
			if (_player.Clan != null)
			{
				Singleton<ClanView>.Instance.ViewClan(_player.Clan);
			}
			break;
		case Functions.KickPlayer:
			// The kick request runs only when CanKick passes, and the analytics event is sent
			// after it.
			if (CanKick())
			{
				_player.Clan.Management.Kick(_player.Id);
				DeltaDNASystem.KickedClanEvent.Send(_player);
			}
			break;
		case Functions.KickPlayerFromTools:
			// The tools variants call ToolManager directly and skip the Can checks.
			Singleton<ToolManager>.Instance.KickPlayerFromClan(_player.Id);
			break;
		case Functions.DemoteFromTools:
			Singleton<ToolManager>.Instance.Demote(_player.Id);
			break;
		case Functions.Demote:
			if(CanDemote())
			{
				// Demotion adds one to the rank value, because lower values are higher ranks. In
				// Leader, CoLeader, Elder, Member order, an Elder becomes a Member. Both
				// directions send the target rank's name through Management.Promote.
				ClanMember.Rank newRank = (ClanMember.Rank)((int)_player.ClanMemberInfo.MemberRank + 1);
				string rankString = newRank.ToString();
				_player.Clan.Management.Promote(_player.Id, rankString);
			}
			break;
		case Functions.PromoteFromTools:
			Singleton<ToolManager>.Instance.Promote(_player.Id);
			break;
		case Functions.Promote:
			if (CanPromote())
			{
				// Promotion subtracts one, so an Elder becomes CoLeader and a CoLeader becomes
				// Leader.
				ClanMember.Rank newRank = (ClanMember.Rank)((int)_player.ClanMemberInfo.MemberRank - 1);
				string rankString = newRank.ToString();
				_player.Clan.Management.Promote(_player.Id, rankString);
				
				//Demote ourselves to Co Leader if we hand over the leadership
				if(Singleton<PlayerManager>.Instance.DefaultPlayer.ClanMemberInfo.MemberRank == ClanMember.Rank.Leader && _player.ClanMemberInfo.MemberRank == ClanMember.Rank.CoLeader)
				{
					// This second request targets the local default player and reuses the promote
					// call with the CoLeader rank name.
					rankString = ClanMember.Rank.CoLeader.ToString();
					_player.Clan.Management.Promote(Singleton<PlayerManager>.Instance.DefaultPlayer.Id, rankString);
				}
			}
			break;
		case Functions.ShowGamerCard:
			if (_player != null)
			{
				// Only writes a log line.
				Debug.Log("ShowGamerCard");
			}
			break;
		}
	}

	private enum States : int
	{
		DataState = 0,
		CanPromote,
		CanDemote,
		CanKick,
		ClanRank,
		IsAIPlayer,
		IsInClan,
		IsInMyClan
	}
	
	private string GetState(Int32 id)
	{
		string state = string.Empty;
		switch ((States)id)
		{
		case States.DataState:
			// && binds tighter than ||, so an AI subject is always Enabled, and a player is
			// Enabled only while Loaded or Saving.
			if(_ai != null || _player != null && (_player.State == Player.DataState.Loaded || _player.State == Player.DataState.Saving))
			{
				state = "Enabled";
			}
			else
			{
				state = "Disabled";
			}
			break;
		case States.CanDemote:
			state = !CanDemote() ? "Disabled" : "Enabled";
			break;
		case States.CanKick:
			state = !CanKick() ? "Disabled" : "Enabled";
			break;
		case States.CanPromote:
			state = !CanPromote() ? "Disabled" : "Enabled";
			break;
		case States.ClanRank:
			// The state is empty when there is no player or no clan member info, for example with
			// an AI subject.
			ClanMember clanMemberInfo = _player == null ? null : _player.ClanMemberInfo;
			if(clanMemberInfo != null)
			{
				state = clanMemberInfo.MemberRank.ToString();
			}
			break;
		case States.IsAIPlayer:
			if(_ai != null)
			{
				state = "Enabled";
			}
			else
			{
				state = "Disabled";
			}
			break;
		case States.IsInClan:
			if(_player != null && _player.Clan != null)
			{
				state = "Enabled";
			}
			else
			{
				state = "Disabled";
			}
			break;
		case States.IsInMyClan:
			// Both clans must be non-null, so two clanless players do not count as sharing a clan.
			if(_player != null && Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer.Clan != null
			   && _player.Clan == Singleton<PlayerManager>.Instance.DefaultPlayer.Clan)
			{
				state = "Enabled";
			}
			else
			{
				state = "Disabled";
			}
			break;
		}
		return state;
	}

	private enum Labels : int
	{
		PlayerId = 0,
		Name,
		Level,
		XPOutOf,
		Rating,
		ClanName,
		ClanTransfer,
		Location
	}

	/// <summary>
	/// Every label returns empty unless the DataState condition holds. Each case then prefers the
	/// player and falls back to the AI.
	/// </summary>
	private string GetLabel(Int32 label)
	{
		string text = string.Empty;
		// Fail labels if handler is disabled
		if(_ai != null || _player != null && (_player.State == Player.DataState.Loaded || _player.State == Player.DataState.Saving))
		{
			switch((Labels)label)
			{
			case Labels.ClanName:
				text = GetClanNameLabel();
				break;
			case Labels.ClanTransfer:
				// The format receives the clan name first and the player name second; either is
				// empty when missing.
				text = GUIString.FormatString(_sClanTransfer, GetClanNameLabel(), GetNameLabel());
				break;
			case Labels.Location:
				if (_player != null)
				{
					// The location comes only from a player's rating, so an AI subject gets an
					// empty label.
					var location = GameData<GameData_Location>.Instance.GetPlayerLocation(_player.PlayerRating.LocationId);
					if (location != null) 
					{
						text = location.DisplayName;
					}
				}
				break;
			case Labels.PlayerId:
				if(_player != null)
				{
					text = _player.Id;
				}
				else if(_ai != null)
				{
					text = _ai.Id;
				}
				break;
			case Labels.Name:
				text = GetNameLabel();
				break;
			case Labels.Level:
				if(_player != null)
				{
					text = GUIString.FormatString(_sLevelFormat, _player.PlayerInfo.Level.ToString());
				}
				else if(_ai != null)
				{
					text = GUIString.FormatString(_sLevelFormat, _ai.PlayerLevel.ToString());
				}
				break;
			case Labels.XPOutOf:
				if(_player != null)
				{
					// At or past the last level in the XP table, the max text replaces the
					// counter.
					if (_player.PlayerInfo.Level >= GameData<GameData_PlayerXP>.Instance.GetNumLevels())
					{
						text = GUIString.GetString(_sXPMax);
					}
					else
					{
						int xp;
						int maxXP;
						// While an XP reward animation runs, the ticker's animated value is shown
						// instead of the stored XP.
						if(Singleton<ValueTickerManager>.Instance.TickerExists(RewardAnimationManager.RewardType.XP))
						{
							// Worked example: at Level 6 the cap is GetMaxXP(5), or GetMaxXP(4)
							// while LevelUpTrigger is set.
							xp = (int)Singleton<ValueTickerManager>.Instance.GetTickerValue(RewardAnimationManager.RewardType.XP);
							
							//If the xp is larger than the max, it means we need to level up, so we should tell the tickers to level up
							//We want to be using the old value of max xp, so depending on whether we have leveled up already, we want to get the right values
							maxXP = !Singleton<ValueTickerManager>.Instance.LevelUpTrigger ? GameData<GameData_PlayerXP>.Instance.GetMaxXP(_player.PlayerInfo.Level - 1) : GameData<GameData_PlayerXP>.Instance.GetMaxXP(_player.PlayerInfo.Level - 2);
							if(xp >= maxXP)
							{
								Singleton<ValueTickerManager>.Instance.LevelUpTrigger = false;
								Singleton<ValueTickerManager>.Instance.LevelTickerDownToZero(RewardAnimationManager.RewardType.XP);
							}
						}
						else
						{
							xp = _player.PlayerInfo.XP;
							// The XP table is indexed by level - 1, so Level 1 reads entry 0.
							maxXP = GameData<GameData_PlayerXP>.Instance.GetMaxXP(_player.PlayerInfo.Level - 1);
						}

						// Both numbers are comma-delimited; for example, 1200 of 5000 shows as
						// "1,200" and "5,000".
						text = GUIString.FormatString(_sXPOutofFormat, GUIString.CommaDelimit(xp), GUIString.CommaDelimit(maxXP));
					}
				}
				break;
			case Labels.Rating:
				BattleRoom currentGame = Singleton<BattleManager>.Instance.CurrentGame;
				// Order of preference: a running medals ticker, then the match rating during a
				// replay, then the stored player rating, then the AI's display rating.
				if(Singleton<ValueTickerManager>.Instance.TickerExists(RewardAnimationManager.RewardType.Medals))
				{
					text = GUIString.CommaDelimit((int)Singleton<ValueTickerManager>.Instance.GetTickerValue(RewardAnimationManager.RewardType.Medals));
				}
				else if(currentGame != null && currentGame.Replay)
				{
					if(_player != null)
					{
						text = GUIString.CommaDelimit(currentGame.GetMatchRating(_player.Id));
					}
					else if(_ai != null)
					{
						text = GUIString.CommaDelimit(_ai.DisplayRating);
					}
				}
				else if(_player != null)
				{
					text = GUIString.CommaDelimit(_player.PlayerRating.RatingValue);
				}
				else if(_ai != null)
				{
					text = GUIString.CommaDelimit(_ai.DisplayRating);
				}
				break;
			}
		}
		// Yields an empty string on invalid labels.
		return text;
	}

	/// <summary>
	/// Returns the player's display name, else the AI's, else empty. The Name and ClanTransfer
	/// labels both use it.
	/// </summary>
	private string GetNameLabel()
	{
		if(_player != null)
		{
			return _player.PlayerInfo.DisplayName;
		}
		else if(_ai != null)
		{
			return _ai.DisplayName;
		}
		
		return string.Empty;
	}

	/// <summary>
	/// AI subjects and clanless players give an empty name.
	/// </summary>
	private string GetClanNameLabel()
	{
		if(_player != null && _player.Clan != null)
		{
			return _player.Clan.Information.Name;
		}
		
		return string.Empty;
	}

	private enum Values : int
	{
		XPLevelProgress = 0,
	}

	/// <summary>
	/// Unlike the labels, only a Loaded player counts here; a Saving player or an AI subject gives
	/// 0.
	/// </summary>
	private Single GetValues(Int32 value)
	{
		Single retValue = 0.0f;
		if(_player != null && _player.State == Player.DataState.Loaded)
		{
			switch((Values)value)
			{
			case Values.XPLevelProgress: {
				Int32 xp = _player.PlayerInfo.XP;
				Int32 maxXP = GameData<GameData_PlayerXP>.Instance.GetMaxXP(_player.PlayerInfo.Level - 1);
				// This is the fraction of the current level's cap: 250 XP against a cap of 1000
				// gives 0.25 before ClampNormalisedAnimation.
				retValue = (Single)xp / (Single)maxXP;
				retValue = GUIHelper.ClampNormalisedAnimation(retValue);
				break; }
			}
		}
		return retValue;
	}

	private Boolean CanPromote()
	{
		Boolean canPromote = false;
		// CanModifyRanks receives the target. Apart from the Leader case, the target must sit at
		// least two ranks below the local player. Using positions 0 to 3 in Leader, CoLeader,
		// Elder, Member order, a CoLeader (1) can promote a Member (3) but not an Elder (2), since
		// 2 > 1 + 1 is false.
		if(_player != null && _player.ClanMemberInfo != null && ClanPermissions.CanModifyRanks(_player))
		{
			//Can promote anyone up one if we are a Leader
			if(Singleton<PlayerManager>.Instance.DefaultPlayer.ClanMemberInfo.MemberRank == ClanMember.Rank.Leader ||
			   _player.ClanMemberInfo.MemberRank > Singleton<PlayerManager>.Instance.DefaultPlayer.ClanMemberInfo.MemberRank + 1)
			{
				canPromote = true;
			}
		}
		return canPromote;
	}

	private Boolean CanKick()
	{
		Boolean canKick = false;
		// A kick needs member-modify permission, the same clan as the local player, and a target
		// ranked strictly below them, so players of equal rank cannot kick each other.
		if(_player != null && _player.ClanMemberInfo != null && ClanPermissions.CanModifyMembers() && Singleton<PlayerManager>.Instance.DefaultPlayer.Clan == _player.Clan &&
		   _player.ClanMemberInfo.MemberRank > Singleton<PlayerManager>.Instance.DefaultPlayer.ClanMemberInfo.MemberRank)
		{
			canKick = true;
		}
		return canKick;
	}

	private Boolean CanDemote()
	{
		Boolean canDemote = false;
		// Unlike promotion, this check makes no comparison with the local player's rank; only the
		// permission check, which receives the target, applies.
		if(_player != null && _player.ClanMemberInfo != null)
		{
			// Member is the last of the four ranks, so only higher ranks pass and a demotion never
			// leaves the enum.
			if(ClanPermissions.CanModifyRanks(_player) && _player.ClanMemberInfo.MemberRank < ClanMember.Rank.Member)
			{
				canDemote = true;
			}
		}
		return canDemote;
	}
	#endregion
}
