using System.Collections.Generic;

/// <summary>
/// The string tables of the Strings data table: each row is a table name, a key and its text.
/// Tables and keys are found by the UIDs of their names.
/// </summary>
public class LocalisationManager : Singleton<LocalisationManager>
{
	public class StringTable
	{
		private readonly Dictionary<int, string> _strings = new Dictionary<int, string>();

		public void Add( string key, string text )
		{
			_strings[StringUID.GenerateUID( key )] = text;
		}

		/// <summary>
		/// An empty string for a key that the table doesn't have.
		/// </summary>
		public string GetString( int id )
		{
			string text;
			return _strings.TryGetValue( id, out text ) ? text : string.Empty;
		}
	}

	private class StringsTable : GameDataLoader
	{
		public LocalisationManager Manager;

		public override string TableId()
		{
			return "Strings";
		}

		public override void LoadEntry()
		{
			Manager.GetTable( StringUID.GenerateUID( GetString( "Table" ) ) ).Add( GetString( "Key" ), GetString( "Text" ) );
		}
	}

	private readonly Dictionary<int, StringTable> _tables = new Dictionary<int, StringTable>();

	public override void Init()
	{
		StringsTable strings = new StringsTable();
		strings.Manager = this;
		Singleton<GameDataManager>.Instance.Register( strings );
	}

	/// <summary>
	/// An unknown table is empty.
	/// </summary>
	public StringTable GetTable( int tableId )
	{
		StringTable table;
		if( !_tables.TryGetValue( tableId, out table ) )
		{
			table = _tables[tableId] = new StringTable();
		}
		return table;
	}
}
