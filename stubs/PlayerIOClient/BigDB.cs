// Stand-in for the PlayerIO SDK's BigDB and its server. The tables live in memory, shared by
// every session of the process. Where the environment variable PLAYERIO_DB names a file, the
// tables are read from it when a session first uses it and written back after each change, so
// one run's records are there for the next; a change that can't be written fails and is undone.
// Callbacks run before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PlayerIOClient
{
	public class BigDB
	{
		static string _file;
		static Dictionary<string, Dictionary<string, DatabaseObject>> _tables;

		public BigDB()
		{
			string file = Environment.GetEnvironmentVariable("PLAYERIO_DB");
			if (_tables == null || file != _file)
			{
				_file = file;
				_tables = ReadFile(file);
			}
		}

		/// <summary>
		/// Hands back the stored record, or a new one for that table and key that is not stored
		/// until it is saved.
		/// </summary>
		public void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			DatabaseObject stored = Find(table, key);
			successCallback(stored != null ? stored.Copy() : new DatabaseObject { Table = table, Key = key });
		}

		/// <summary>
		/// Stores a new record; a null key gets a new unique one. A key in use is an error.
		/// </summary>
		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			key = key ?? Guid.NewGuid().ToString("N");
			if (Find(table, key) != null)
			{
				errorCallback(new PlayerIOError("The key " + key + " is already in use in table " + table));
				return;
			}
			DatabaseObject created = obj.Copy();
			created.Table = table;
			created.Key = key;
			created.ExistsInDatabase = true;
			Change(tables => Stored(tables, table)[key] = created.Copy(), successCallback, created, errorCallback);
		}

		/// <summary>
		/// Stores each record under its table and key, replacing what was there.
		/// </summary>
		public void SaveChanges(DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Change(tables =>
			{
				foreach (DatabaseObject obj in objects)
				{
					DatabaseObject stored = obj.Copy();
					stored.ExistsInDatabase = true;
					Stored(tables, obj.Table)[obj.Key] = stored;
				}
			}, saved =>
			{
				foreach (DatabaseObject obj in objects)
				{
					obj.ExistsInDatabase = true;
				}
				successCallback();
			}, objects, errorCallback);
		}

		public void DeleteKeys(string table, string[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Change(tables =>
			{
				foreach (string key in keys)
				{
					Stored(tables, table).Remove(key);
				}
			}, deleted => successCallback(), keys, errorCallback);
		}

		/// <summary>
		/// The indexes that range loads go over: "table.index" and the properties that it orders
		/// the table's records by, a "-" before a property that goes from high to low.
		/// </summary>
		static readonly Dictionary<string, string[]> Indexes = new Dictionary<string, string[]>
		{
			{ "Clans.ByName", new[] { "Name" } },
			{ "Clans.ByMembers", new[] { "NumMembers" } },
			{ "PlayerAccountMappings.AccountFromAlias", new[] { "AccountType", "Alias" } },
			{ "PlayerBackups.ByPlayer", new[] { "playerId", "-timestamp" } },
			{ "ReplayData.HomePlayerMatches", new[] { "HomePlayerId", "-MatchEnd" } },
			{ "ReplayData.AwayPlayerMatches", new[] { "AwayPlayerId", "-MatchEnd" } },
			{ "PlayerRating.ByRating", new[] { "-Rating" } },
			{ "PlayerRating.ByLocationRating", new[] { "Location", "-Rating" } },
			{ "Clans.ByRating", new[] { "-Rating" } },
			{ "Clans.ByLocationRating", new[] { "LocationId", "-Rating" } },
			{ "ClanDonations.ByClan", new[] { "ClanId", "-Time" } },
		};

		/// <summary>
		/// The stored record, or null when there is none.
		/// </summary>
		public void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			DatabaseObject stored = Find(table, key);
			successCallback(stored != null ? stored.Copy() : null);
		}

		/// <summary>
		/// The records whose first indexed properties equal the path and whose next one lies from
		/// start to stop (either end open when null), in the index's order, at most limit of them.
		/// Text compares without case. An index that isn't declared is an error.
		/// </summary>
		public void LoadRange(string table, string index, object[] path, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			string[] properties;
			if (!Indexes.TryGetValue(table + "." + index, out properties))
			{
				errorCallback(new PlayerIOError("There is no index " + index + " on table " + table));
				return;
			}
			string property = properties[path.Length].TrimStart('-');
			int order = properties[path.Length].StartsWith("-") ? -1 : 1;
			List<DatabaseObject> found = new List<DatabaseObject>();
			foreach (DatabaseObject record in Stored(_tables, table).Values)
			{
				bool onPath = true;
				for (int i = 0; i < path.Length; i++)
				{
					onPath &= record.Contains(properties[i]) && Compare(record.Get(properties[i]), path[i]) == 0;
				}
				if (onPath && record.Contains(property) && (start == null || order * Compare(record.Get(property), start) >= 0) && (stop == null || order * Compare(record.Get(property), stop) <= 0))
				{
					found.Add(record.Copy());
				}
			}
			found.Sort((a, b) => order * Compare(a.Get(property), b.Get(property)));
			successCallback(found.GetRange(0, Math.Min(limit, found.Count)).ToArray());
		}

		static int Compare(object a, object b)
		{
			if (a is string || b is string)
			{
				return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.OrdinalIgnoreCase);
			}
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}

		static DatabaseObject Find(string table, string key)
		{
			Dictionary<string, DatabaseObject> records;
			DatabaseObject stored;
			return _tables.TryGetValue(table, out records) && records.TryGetValue(key, out stored) ? stored : null;
		}

		static Dictionary<string, DatabaseObject> Stored(Dictionary<string, Dictionary<string, DatabaseObject>> tables, string table)
		{
			Dictionary<string, DatabaseObject> records;
			if (!tables.TryGetValue(table, out records))
			{
				records = tables[table] = new Dictionary<string, DatabaseObject>();
			}
			return records;
		}

		/// <summary>
		/// Makes the change on a copy of the tables, writes the copy out, and only then keeps it.
		/// </summary>
		static void Change<T>(Action<Dictionary<string, Dictionary<string, DatabaseObject>>> change, Callback<T> successCallback, T result, Callback<PlayerIOError> errorCallback)
		{
			Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
			foreach (KeyValuePair<string, Dictionary<string, DatabaseObject>> table in _tables)
			{
				tables[table.Key] = new Dictionary<string, DatabaseObject>(table.Value);
			}
			change(tables);
			if (_file != null)
			{
				try
				{
					WriteFile(_file, tables);
				}
				catch (Exception exception)
				{
					errorCallback(new PlayerIOError("The database could not be written: " + exception.Message));
					return;
				}
			}
			_tables = tables;
			successCallback(result);
		}

		static Dictionary<string, Dictionary<string, DatabaseObject>> ReadFile(string file)
		{
			Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
			if (file == null || !File.Exists(file))
			{
				return tables;
			}
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (JsonProperty table in document.RootElement.EnumerateObject())
				{
					foreach (JsonProperty record in table.Value.EnumerateObject())
					{
						DatabaseObject obj = ReadObject(record.Value);
						obj.Table = table.Name;
						obj.Key = record.Name;
						obj.ExistsInDatabase = true;
						Stored(tables, table.Name)[record.Name] = obj;
					}
				}
			}
			return tables;
		}

		static DatabaseObject ReadObject(JsonElement element)
		{
			DatabaseObject obj = new DatabaseObject();
			foreach (JsonProperty property in element.EnumerateObject())
			{
				obj.Set(property.Name, ReadValue(property.Value));
			}
			return obj;
		}

		static object ReadValue(JsonElement value)
		{
			int integer;
			long large;
			switch (value.ValueKind)
			{
			case JsonValueKind.Object: return ReadObject(value);
			case JsonValueKind.String: return value.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			case JsonValueKind.Number:
				if (value.TryGetInt32(out integer)) return integer;
				if (value.TryGetInt64(out large)) return large;
				return value.GetDouble();
			default: return null;
			}
		}

		static void WriteFile(string file, Dictionary<string, Dictionary<string, DatabaseObject>> tables)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
				{
					writer.WriteStartObject();
					foreach (KeyValuePair<string, Dictionary<string, DatabaseObject>> table in tables)
					{
						writer.WriteStartObject(table.Key);
						foreach (KeyValuePair<string, DatabaseObject> record in table.Value)
						{
							writer.WritePropertyName(record.Key);
							WriteObject(writer, record.Value);
						}
						writer.WriteEndObject();
					}
					writer.WriteEndObject();
				}
				File.WriteAllBytes(file, stream.ToArray());
			}
		}

		static void WriteObject(Utf8JsonWriter writer, DatabaseObject obj)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, object> property in obj)
			{
				writer.WritePropertyName(property.Key);
				WriteValue(writer, property.Value);
			}
			writer.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter writer, object value)
		{
			if (value is DatabaseObject) WriteObject(writer, (DatabaseObject)value);
			else if (value is string) writer.WriteStringValue((string)value);
			else if (value is bool) writer.WriteBooleanValue((bool)value);
			else if (value is int || value is long) writer.WriteNumberValue(Convert.ToInt64(value));
			else if (value is float || value is double) writer.WriteNumberValue(Convert.ToDouble(value));
			else writer.WriteNullValue();
		}
	}
}
