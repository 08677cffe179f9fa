using System;
using System.Collections.Generic;
using UnityEngine;

using PlayerIOClient;

public class PlayerTutorialData
{
	public class TutorialSaveData
	{
		public string Id;
		public bool IsCompleted;
	}

	public List<TutorialSaveData> TutorialData = new List<TutorialSaveData>();

	public bool PlayerRequiresReset = false;

	/// <summary>
	/// Creates one uncompleted entry per tutorial definition. This needs the TutorialManager
	/// singleton to be ready before construction.
	/// </summary>
	public PlayerTutorialData()
	{
		// non loaded tutos are uncompleted by default
		for (int i = 0; i < Singleton<TutorialManager>.Instance.NumTutorials; i++)
		{
			TutorialSaveData data = new TutorialSaveData();
			data.Id = Singleton<TutorialManager>.Instance.GetDefinition(i).Id;
			TutorialData.Add(data);
		}
	}

	/// <summary>
	/// Only ids taken from the definitions are read. Ids absent from the state stay uncompleted,
	/// and extra keys are ignored.
	/// </summary>
	public void Load(DatabaseObject state)
	{
		PlayerRequiresReset = false;
		int migrationVersion = state.GetInt("Version", 0);

		// get actual save data
		for (int i = 0; i < TutorialData.Count; i++)
		{
			TutorialData[i].IsCompleted = state.GetBool(TutorialData[i].Id, false);
		}

		// if it's a pre multiplatform tutorial data
		if (migrationVersion < 2)
		{
			// the player has finished the tutorial once.
			// after the multiplatform tutorial update, he will keep his stats,
			// but the tutorial trigger "reminder" exclamation point should appear
			if (GetTutorialData("BattlesFinished").IsCompleted)
			{
				for (int i = 0; i < TutorialData.Count; i++)
				{
					if (TutorialData[i].Id != "Tutorial_RemindCrateOpening")
					{
						TutorialData[i].IsCompleted = true;
					}
				}
			}
			// the player is in the middle of the tutorial.
			// just reset his tutorial to the start
			else
			{
				// A state without a "Battle1" key, such as a brand-new one, is not flagged for
				// reset.
				if(state.Contains("Battle1"))
				{
					PlayerRequiresReset = true;
				}
			}
		}
	}

	public void Save(DatabaseObject state)
	{
		// Always writing version 2 means the migration in Load runs at most once per stored state.
		state.Set("Version", 2);
		for (int i = 0; i < TutorialData.Count; i++)
		{
			state.Set(TutorialData[i].Id, TutorialData[i].IsCompleted);
		}
	}

	public TutorialSaveData GetTutorialData(string id)
	{
		for (int i = 0; i < TutorialData.Count; i++)
		{
			if (TutorialData[i].Id == id)
			{
				return TutorialData[i];
			}
		}
		return null;
	}
}
