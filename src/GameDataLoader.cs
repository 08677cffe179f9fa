using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

/// <summary>
/// Reads a data table, a JSON array of rows, and hands each row to LoadEntry. A row's per-level
/// values are in its array "Levels"; a column is looked up in the parsing level first, then in the
/// row, so a level that the row doesn't have reads the row alone. A missing or empty cell gives
/// the getter's default. A vector cell holds its numbers in order, e.g. [1.5, 2]; an array of
/// vectors holds them all in one list.
/// </summary>
public abstract class GameDataLoader
{
	private JsonElement _row;
	private int _parsingLevel;
	private int _dataCRC;

	public abstract string TableId();

	public virtual void Clear()
	{
	}

	public abstract void LoadEntry();

	public void Load(string table)
	{
		Clear();
		_dataCRC = StringUID.GenerateUID(table);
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

	/// <summary>
	/// The checksum of the table's data as loaded.
	/// </summary>
	public int DataCRC
	{
		get { return _dataCRC; }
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

	public bool GetBool(string column)
	{
		string value = GetString(column);
		return string.IsNullOrEmpty(value) == false && (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase));
	}

	public T GetEnum<T>(string column, T defaultValue) where T : struct
	{
		return HasValue(column) ? (T)Enum.Parse(typeof(T), GetString(column), true) : defaultValue;
	}

	public FixedFloat GetFixedFloat(string column)
	{
		return GetFixedFloat(column, FixedFloat.Zero);
	}

	public FixedFloat GetFixedFloat(string column, FixedFloat defaultValue)
	{
		return HasValue(column) ? ParseFixed(GetString(column)) : defaultValue;
	}

	public FixedVector2 GetFixedVector2(string column)
	{
		FixedFloat[] values = GetFixedValues(column);
		return values.Length < 2 ? FixedVector2.Zero : new FixedVector2(values[0], values[1]);
	}

	public FixedVector3 GetFixedVector3(string column)
	{
		FixedFloat[] values = GetFixedValues(column);
		return values.Length < 3 ? new FixedVector3() : new FixedVector3(values[0], values[1], values[2]);
	}

	public FixedVector2[] GetFixedVector2Array(string column)
	{
		FixedFloat[] values = GetFixedValues(column);
		FixedVector2[] vectors = new FixedVector2[values.Length / 2];
		for( int i = 0; i < vectors.Length; i++ )
		{
			vectors[i] = new FixedVector2(values[2 * i], values[2 * i + 1]);
		}
		return vectors;
	}

	private FixedFloat[] GetFixedValues(string column)
	{
		List<FixedFloat> values = new List<FixedFloat>();
		string text = GetString(column) ?? string.Empty;
		foreach( string number in text.Split(new char[] { '[', ']', '(', ')', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries) )
		{
			values.Add(ParseFixed(number));
		}
		return values.ToArray();
	}

	// Decimal keeps the text's digits exactly, so "0.1" is exactly 1000 ten-thousandths.
	private static FixedFloat ParseFixed(string text)
	{
		return FixedFloat.FromFixedValue((long)Math.Round(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) * FixedFloat.Scale));
	}
}
