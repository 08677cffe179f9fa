/*
 * Runs one clan search, either by name or for clans with space, passing 10 to the search call, and
 * keeps the clans it returns. Update polls the request, and Complete turns true once the request
 * has finished, whether or not it failed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Automated_ClanSearcher
{
    private ClanServerRequest_SearchBase _searchRequest = null;
    /// <summary>
    /// Filled once when the search succeeds; on an error it stays empty.
    /// </summary>
    private List<Clan>                   _results = new List<Clan>();

    public Automated_ClanSearcher(string clanName)
    {
        Debug.Log("searching for clan by name");
        _searchRequest = ServerAPI_Clan.SearchForClan(clanName, 10);
    }

    public Automated_ClanSearcher()
    {
        Debug.Log("searching for open clan...");
        _searchRequest = ServerAPI_Clan.SearchForClanWithSpace(10);
    }

    public void Update() 
    {
        if (_searchRequest != null) 
        {
            if(_searchRequest.Update() == true)
            {
                if (_searchRequest.State == ClanServerRequest_Base.LoadState.Error) 
                {
                    Debug.LogError("clan search failed");
                } 
                else 
                {
                    Debug.Log(string.Format("found {0} results", _searchRequest.NumResults));
                    for (int i = 0; i < _searchRequest.NumResults; i++) 
                    {
                        Clan clan = _searchRequest.GetResult(i);
                        Debug.Log("found clan: " + clan.Information.Name);
                        _results.Add(clan);
                    }
                }

                // Clearing the request ends polling and marks the search complete, whatever its
                // outcome.
                _searchRequest = null;
            }
        }
    }

    public bool Complete { get { return _searchRequest == null; } }
}
