using PlayerIOClient;

/// <summary>
/// Reading and writing nested records of a BigDB record.
/// </summary>
public static class DatabaseObjectExtensions
{
	/// <summary>
	/// The nested record, added first if it isn't there.
	/// </summary>
	public static DatabaseObject GetObjectOrAdd( this DatabaseObject data, string property )
	{
		DatabaseObject child = data.GetObject( property );
		if( child == null )
		{
			child = new DatabaseObject();
			data.Set( property, child );
		}
		return child;
	}

	/// <summary>
	/// The nested record, or an empty one that is not added when it isn't there.
	/// </summary>
	public static DatabaseObject GetObjectOrEmpty( this DatabaseObject data, string property )
	{
		return data.GetObject( property ) ?? new DatabaseObject();
	}
}
