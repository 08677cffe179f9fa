/*
 * Drives the screen where the user settles a conflict between two player accounts. A merge request
 * from PlayerId stores both accounts and marks the merge pending. Activate loads a Player for each
 * account, and Update polls both loads until the user can answer. SetResponse hands the answer to
 * PlayerId, and OnPlayerIdChanged completes the flow and moves to another game state. Deactivate
 * clears everything back to None, so the next request starts fresh.
 */
using PlayerId;

public class GameState_AccountConflict : GameState
{
	public enum State
	{
		None,
		AccountMergePending,
		LoadingPlayerData,
		WaitingForUserResponse,
		AccountMergeInProgress,
		Complete,
		DisplayingError

	}
	public GameState_AccountConflict()
	{
		PlayerId.PlayerId.OnMergeAccountRequested += OnMergeAccountRequested;
	}

	public Player PlayerData1
	{
		get { return _playerData1; }
	}
	public Player PlayerData2
	{
		get { return _playerData2; }
	}
	public bool IsMergeWaiting
	{
		get { return _state == State.AccountMergePending; }
	}

	private void OnMergeAccountRequested(PlayerAccount account1, PlayerAccount account2)
	{
		// The pending accounts are replaced by each request until their players are loaded for
		// the user, so an answer merges the accounts shown. The state only becomes pending from
		// None or Complete.
		if (_state == State.None || _state == State.Complete || _state == State.AccountMergePending)
		{
			_pendingAccount1 = account1;
			_pendingAccount2 = account2;
		}

		if (_state == State.None || _state == State.Complete)
		{
			_state = State.AccountMergePending;
		}

		// This state is entered at once only from deck management; elsewhere the request stays
		// pending, visible through IsMergeWaiting, until this state is activated.
		if (_state == State.AccountMergePending && GameState.Current == GameState.Instance<GameState_DeckManagement>())
		{
			GameState.Switch<GameState_AccountConflict>();
		}
	}

	public void OnPlayerIdChanged(PlayerAccount newAccount)
	{
		if (newAccount != null)
		{
			// Only a change that arrives while an answer is being applied, with this state on
			// screen, finishes the flow.
			if (_state == State.AccountMergeInProgress && GameState.Current == this)
			{
				string oldId = string.Empty;
				if (Singleton<PlayerManager>.Instance != null && Singleton<PlayerManager>.Instance.DefaultPlayer != null)
				{
					oldId = Singleton<PlayerManager>.Instance.DefaultPlayer.Id;
				}

				UpdateState(State.Complete);

				// The default player's id is read before completion. For example, default "A" and
				// new "B" lead to startup alerts, while equal ids or no default player lead to
				// logging in.
				if (!string.IsNullOrEmpty(oldId) && oldId != newAccount.Id)
				{
					GameState.Switch<GameState_ShowStartupAlerts>();
				}
				else
				{
					GameState.Switch<GameState_LoggingIn>();
				}
			}
		}
	}

	public override void Activate()
	{
		base.Activate();
		GUIHelper.SetUIVisible("MobileConflictResolution", true);

		// The two players load only when a request is pending; activating without one shows the UI
		// but leaves the player data null.
		if (_state == State.AccountMergePending)
		{
			_playerData1 = new Player();
			_playerData2 = new Player();

			_playerData1.Id = _pendingAccount1.Id;
			_playerData2.Id = _pendingAccount2.Id;

			_playerData1.Load();
			_playerData2.Load();

			UpdateState(State.LoadingPlayerData);
		}
	}

	public override void Deactivate()
	{
		GUIHelper.SetUIVisible("MobileConflictResolution", false);
		base.Deactivate();

		_pendingAccount1 = null;
		_pendingAccount2 = null;

		_playerData1 = null;
		_playerData2 = null;

		_state = State.None;
	}

	public override void Update(float elapsedTime)
	{
		base.Update(elapsedTime);

		switch (_state)
		{
			case State.LoadingPlayerData:
				_playerData1.UpdateState();
				_playerData2.UpdateState();

				// Both loads must finish before the user is asked, but one error leaves for
				// startup alerts even while the other player is still loading.
				if (_playerData1.State == Player.DataState.Loaded && _playerData2.State == Player.DataState.Loaded)
				{
					UpdateState(State.WaitingForUserResponse);
				}

				else if (_playerData1.State == Player.DataState.Error || _playerData2.State == Player.DataState.Error)
				{
					GameState.Switch<GameState_ShowStartupAlerts>();
				}

				break;
		}
	}

	public void CancelMergeResolution()
	{
		// The disconnect happens whenever a merge is under way, even when another state is
		// current; the data and state reset only when this state is current.
		if (_state != State.None && _state != State.Complete)
		{
			// disconnect on cancel so it will reconnect and proceed with correct flow rather
			// than trying to get back into the conflict flow
			PlayerId.PlayerId.Disconnect(GetAccountTypeForPlatform(DrPlatform.CurrentPlatform));
			if (GameState.Current == this)
			{
				_playerData1 = null;
				_playerData2 = null;
				UpdateState(State.Complete);
			}
		}
	}

	public State AccountMergeState
	{
		get { return _state; }
	}

	public void SetResponse(MergeResult result)
	{
		if (_state == State.WaitingForUserResponse)
		{
			// The state moves first so that a player-id change reported during SetMergeResult
			// already sees AccountMergeInProgress and is not ignored.
			UpdateState(State.AccountMergeInProgress);
			PlayerId.PlayerId.SetMergeResult(_pendingAccount1, _pendingAccount2, result);
		}
	}

	private void UpdateState(State newState)
	{
		if (newState != _state)
		{
			_state = newState;
		}
	}

	static private AccountType GetAccountTypeForPlatform(DrPlatform.DrPlatformType platformType)
	{
		AccountType account = AccountType.None;

		// Platforms not listed give AccountType.None; Amazon shares the Google Play account type
		// and PC shares Steam.
		switch (platformType)
		{
			case DrPlatform.DrPlatformType.Google:
			case DrPlatform.DrPlatformType.Amazon:
				account = AccountType.GooglePlay;
				break;
			case DrPlatform.DrPlatformType.iOS:
				account = AccountType.GameCenter;
				break;
			case DrPlatform.DrPlatformType.PS4:
				account = AccountType.PSN;
				break;
			case DrPlatform.DrPlatformType.XBOXONE:
				account = AccountType.XboxLive;
				break;
			case DrPlatform.DrPlatformType.Steam:
			case DrPlatform.DrPlatformType.PC:
				account = AccountType.Steam;
				break;
		}
		return account;
	}

	private Player _playerData1;
	private Player _playerData2;
	private PlayerAccount _pendingAccount1;
	private PlayerAccount _pendingAccount2;
	private State _state;
}
