using System.Globalization;
using System.Text.Json;

/// <summary>
/// Reads a data table, a JSON array of rows, and hands each row to LoadEntry. A row's per-level
/// values are in its array "Levels"; a column is looked up in the parsing level first, then in the
/// row, so a level that the row doesn't have reads the row alone. A missing or empty cell gives
/// the getter's default.
/// </summary>
public abstract class GameDataLoader
{
	private JsonElement _row;
	private int _parsingLevel;

	public abstract string TableId();

	public virtual void Clear()
	{
	}

	public abstract void LoadEntry();

	public void Load(string table)
	{
		Clear();
		using( JsonDocument document = JsonDocument.Parse(table) )
		{
			foreach( JsonElement row in document.RootElement.EnumerateArray() )
			{
				_row = row;
				_parsingLevel = 0;
				LoadEntry();
			}
		}
		_row = default(JsonElement);
	}

	public int NumLevels
	{
		get
		{
			JsonElement levels;
			return _row.TryGetProperty("Levels", out levels) ? levels.GetArrayLength() : 0;
		}
	}

	public void SetParsingLevel(int level)
	{
		_parsingLevel = level;
	}

	public bool HasValue(string column)
	{
		return string.IsNullOrEmpty(GetString(column)) == false;
	}

	public string GetString(string column)
	{
		JsonElement value;
		JsonElement levels;
		if( !(_row.TryGetProperty("Levels", out levels) && _parsingLevel < levels.GetArrayLength() && levels[_parsingLevel].TryGetProperty(column, out value))
			&& !_row.TryGetProperty(column, out value) )
		{
			return null;
		}
		switch( value.ValueKind )
		{
		case JsonValueKind.Null: return null;
		case JsonValueKind.String: return value.GetString();
		default: return value.GetRawText();
		}
	}

	public int GetInt(string column, int defaultValue = 0)
	{
		return HasValue(column) ? int.Parse(GetString(column), CultureInfo.InvariantCulture) : defaultValue;
	}

	public float GetFloat(string column, float defaultValue = 0.0f)
	{
		return HasValue(column) ? float.Parse(GetString(column), CultureInfo.InvariantCulture) : defaultValue;
	}
}
