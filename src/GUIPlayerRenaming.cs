/*
 * Drives the rename dialog. Setting the Name label starts an asynchronous filter on the text, and
 * the Create function only marks a submission pending. Validation happens when the
 * NameInSubmission state is polled after the filter finishes. A valid name is applied to the local
 * default player, and NameWasCreated reports the outcome, including too-short, profane or "Rookie"
 * names. Each result stays visible for the whole frame in which it is first read.
 */
using System;
using UnityEngine;

/*
	PlayerRenaming UI Mapping
*/
public class GUIPlayerRenaming : UIMappings
{
	public const string MappingCategory = "PlayerRenaming";

	public static GUIPlayerRenaming Instance;
	private const Int32 _minNameLength = 3;
	
	private Boolean _createPending = false;
	private Boolean _createdNotificationPending = false;
	private PlayerId.PlayerRequest_UpdateDefaultInfos _updateInfosRequest;
	/// <summary>
	/// Entries are used by index below: 0 default, 1 created, 2 too short, 3 profanity, 4 Rookie.
	/// The same array is the NameWasCreated state table.
	/// </summary>
	private String[] _nameWasCreatedStates = new String[] {"Default", "WasCreated", "NeedMoreCharacters", "Profanity", "Rookie"};
	private AsyncFilterString _newName = (AsyncFilterString)string.Empty;
	private String _wasCreatedState = "Default";
	/// <summary>
	/// Frame in which the pending notification was consumed.
	/// </summary>
	private Int32 _createNotificationFrame = 0;

	public static void RegisterUIMappings()
	{
		GUIPlayerRenaming mapping = new GUIPlayerRenaming();
		mapping.RegisterMappings(MappingCategory);
	}
	
	public GUIPlayerRenaming()
	{
		AddLabels(typeof(Labels), GetLabel, SetLabel);
		AddFunctions(typeof(Functions), ExecuteFunction);
		AddStates(typeof(States), new[] {UIMappings.BooleanStates, UIMappings.BooleanStates, _nameWasCreatedStates}, GetState);
	}

	private enum States : int
	{
		NameFiltering = 0,
		NameInSubmission,
		NameWasCreated
	}

	private string GetState(Int32 id)
	{
		string text = string.Empty;
		switch ((States)id)
		{
		case States.NameFiltering: {
			// Enabled while the filter is still running.
			text = _newName.FilterComplete ? "Disabled" : "Enabled";
			break; }
		case States.NameInSubmission: {
			// A submission completes only when this state is polled; without polling, a pending
			// Create is never validated.
			if(_createPending)
			{
				text = "Enabled";

				// Check to see if our filter has finished
				if(_newName.FilterComplete)
				{
					// Cleared first, so each Create validates once. Names under three characters,
					// profane names and "Rookie" in any letter case get a notification instead of
					// an alias.
					_createPending = false;

					// Do our checks here
					bool nameIsInvalid = string.IsNullOrEmpty(_newName) || _newName.Length < _minNameLength;
					if(nameIsInvalid)
					{
						TriggerWasCreatedNotification(_nameWasCreatedStates[2]); // Need more characters
					}
					else if(_newName.HadProfanity)
					{
						TriggerWasCreatedNotification(_nameWasCreatedStates[3]); // Name has profanity
					}
					else if(string.Equals(_newName, "Rookie", StringComparison.OrdinalIgnoreCase))
					{
						TriggerWasCreatedNotification(_nameWasCreatedStates[4]); // Name is rookie
					}
					else
					{
						CreateAlias();
					}
				}	
			}
			else
			{
				text = "Disabled";
			}
			break; }
		case States.NameWasCreated:
			// Example: after a trigger, a read at frame 100 returns the result and clears the
			// flag. Further reads in frame 100 still return it, and frame 101 returns Default.
			text = CreatedNotificationPending() ? _wasCreatedState : _nameWasCreatedStates[0];
			break;
		}
		return text;
	}
	
	private enum Labels : int
	{
		Name = 0
	}
	
	private void SetLabel(Int32 index, string value)
	{
		switch ((Labels)index)
		{
		case Labels.Name:
			// Start the filter operation to ensure that new aliases are okay.
			_newName = (AsyncFilterString)value;
			// Replaces any earlier name; FilterComplete reports when the filter has finished.
			_newName.StartFilter(4f);
			break;
		}
	}

	private string GetLabel(Int32 label)
	{
		string text = string.Empty;
		switch ((Labels)label)
		{
		case Labels.Name:
			text = _newName;
			break;
		}
		return text;
	}
	
	private enum Functions : int
	{
		Create = 0
	}
	
	private void ExecuteFunction(Int32 id)
	{
		switch ((Functions)id)
		{
		case Functions.Create:
			_createPending = true;
			break;
		}
	}

	private void CreateAlias()
	{
		if(CanCreate())
		{
			// Set the local player's display name
			Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.SetDisplayName(_newName, false);
			// The request holds the player's id and the new name, and here it is only stored in
			// _updateInfosRequest.
			_updateInfosRequest = new PlayerId.PlayerRequest_UpdateDefaultInfos(Singleton<PlayerManager>.Instance.DefaultPlayer.Id, _newName, null, null, null);
			TriggerWasCreatedNotification(_nameWasCreatedStates[1]); // Alias was created
		}
	}

	private bool CanCreate()
	{
		// Repeats the length and profanity checks and also requires a finished filter; the Rookie
		// check is not repeated.
		if(!_newName.FilterComplete || string.IsNullOrEmpty(_newName) || _newName.Length < _minNameLength || _newName.HadProfanity)
		{
			return false;
		}
		return true;
	}

	private void TriggerWasCreatedNotification(String state)
	{
		_wasCreatedState = state;
		_createdNotificationPending = true;
	}
	
	private Boolean CreatedNotificationPending()
	{
		// True when a notification is waiting, or when one was already consumed earlier in this
		// frame.
		if(_createdNotificationPending || Time.frameCount == _createNotificationFrame)
		{
			if(_createdNotificationPending)
			{
				_createdNotificationPending = false;
				_createNotificationFrame = Time.frameCount;
			}
			return true;
		}
		return false;
	}
}
