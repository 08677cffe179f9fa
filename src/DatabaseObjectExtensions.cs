using PlayerIOClient;

/// <summary>
/// Nested records and copies of a BigDB record.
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

	/// <summary>
	/// A deep copy, not stored anywhere.
	/// </summary>
	public static DatabaseObject Clone( this DatabaseObject data )
	{
		DatabaseObject copy = new DatabaseObject();
		copy.Store( data );
		return copy;
	}

	/// <summary>
	/// Replaces this record's properties with deep copies of the source's.
	/// </summary>
	public static void Store( this DatabaseObject data, DatabaseObject source )
	{
		data.Clear();
		foreach( System.Collections.Generic.KeyValuePair<string, object> property in source )
		{
			DatabaseObject child = property.Value as DatabaseObject;
			data.Set( property.Key, child != null ? child.Clone() : property.Value );
		}
	}
}
