/*
 * Marks every tutorial entry in a player's tutorial data as completed. An empty list changes
 * nothing, and the base class saves.
 */
using UnityEngine;

public class ToolProcess_SkipTutorial : ToolProcess_PlayerModification
{
	public ToolProcess_SkipTutorial( string playerId )
		: base( playerId )
	{
	}
		
	public override string GetUIDescription()
	{
		return "Skip Tutorial";
	}
	
	protected override void ModifyPlayer( Player player )
	{
		int tutorialCount = player.TutorialData.TutorialData.Count;
		for ( int i = 0; i < tutorialCount; ++i )
		{
			player.TutorialData.TutorialData[i].IsCompleted = true;
		}
	}
}
