using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sounds that the other tables name by id.
/// </summary>
public class GameData_SoundDefinitions : GameData<GameData_SoundDefinitions>
{
	private Dictionary<string, SoundDefinition> _definitions = new Dictionary<string, SoundDefinition>();

	public override string TableId()
	{
		return "SoundDefinitions";
	}

	public override void Clear()
	{
		_definitions.Clear();
	}

	public override void LoadEntry()
	{
		SoundDefinition definition = new SoundDefinition();
		definition.Id = GetString("Id");
		_definitions[definition.Id] = definition;
	}

	/// <summary>
	/// Logs a warning and returns null for an unknown id.
	/// </summary>
	public SoundDefinition GetDefinition(string id)
	{
		SoundDefinition definition;
		if( !_definitions.TryGetValue(id, out definition) )
		{
			Debug.LogWarning("Failed to find SoundDefinition " + id);
		}
		return definition;
	}
}
