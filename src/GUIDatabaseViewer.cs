using System.Collections.Generic;
using System.Text;
using PlayerIOClient;

/// <summary>
/// The tools' record viewer: shows the record last pushed, its title and its properties, one a
/// line, a record's own records indented under it. The player that the processes work on has
/// their deck and rating records pushed on request.
/// </summary>
public class GUIDatabaseViewer : UIMappings
{
	public static GUIDatabaseViewer Instance = new GUIDatabaseViewer();

	private enum Labels
	{
		Title,
		Record
	}

	private enum Function
	{
		ViewDeck,
		ViewRating
	}

	public GUIDatabaseViewer()
	{
		AddLabels( typeof( Labels ), GetLabel );
		AddFunctions( typeof( Function ), ExecuteGUIDatabaseViewer );
	}

	private string GetLabel( int label )
	{
		List<KeyValuePair<string, DatabaseObject>> records = Singleton<DatabaseViewer>.Instance.Records;
		if( records.Count == 0 )
		{
			return string.Empty;
		}
		KeyValuePair<string, DatabaseObject> top = records[records.Count - 1];
		if( (Labels)label == Labels.Title )
		{
			return top.Key;
		}
		StringBuilder text = new StringBuilder();
		Write( text, top.Value, string.Empty );
		return text.ToString();
	}

	private static void Write( StringBuilder text, DatabaseObject record, string indent )
	{
		foreach( KeyValuePair<string, object> property in record )
		{
			DatabaseObject child = property.Value as DatabaseObject;
			text.Append( indent ).Append( property.Key ).Append( ": " ).AppendLine( child == null ? property.Value.ToString() : string.Empty );
			if( child != null )
			{
				Write( text, child, indent + "  " );
			}
		}
	}

	private void ExecuteGUIDatabaseViewer( int function )
	{
		Player player = PlayerCache.GetOrAddPlayer( GUIToolManager.Instance.PlayerId );
		if( (Function)function == Function.ViewDeck )
		{
			player.ViewDeckObject();
		}
		else
		{
			player.ViewRatingObject();
		}
	}
}
