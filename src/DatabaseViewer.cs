using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The tools' record viewer: records pushed onto it are shown, the last on top.
/// </summary>
public class DatabaseViewer : Singleton<DatabaseViewer>
{
	public readonly List<KeyValuePair<string, DatabaseObject>> Records = new List<KeyValuePair<string, DatabaseObject>>();

	public void Push( DatabaseObject record, string title )
	{
		Records.Add( new KeyValuePair<string, DatabaseObject>( title, record ) );
	}
}
