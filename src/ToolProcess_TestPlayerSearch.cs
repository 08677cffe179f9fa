/*
 * Runs an alias search through PlayerSearchTool and logs each filtered result's display name once
 * no search is in progress.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_TestPlayerSearch : ToolProcess_Base
{
    private string _term;

	public ToolProcess_TestPlayerSearch(string term)
	{
		_term = term;
	}
		
	public override string GetUIDescription()
	{
		return "Testing Player Search...";
	}

	public override void Update()
	{
		// SearchInProgress clears only in PlayerSearchTool.Update. An empty term starts no search,
		// so earlier results are logged at once.
		if( !Singleton<PlayerSearchTool>.Instance.SearchInProgress )
		{
			for( int i = 0; i < Singleton<PlayerSearchTool>.Instance.GetNumResults(); i++ )
			{
				Debug.LogFormat("result {0} : {1}", i, Singleton<PlayerSearchTool>.Instance.GetResult(i).PlayerInfo.DisplayName);
			}
			_state = ToolProcessState.Completed;
		}
	}

	public override void Execute()
	{
		Singleton<PlayerSearchTool>.Instance.SearchParameters.Alias = _term;
        Singleton<PlayerSearchTool>.Instance.BeginSearch();
    }
}
