// Stand-in for the PlayerIO SDK's BigDB record: named properties, which may hold other records.
// It remembers the table and key that it belongs to, and whether it is stored yet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace PlayerIOClient
{
	public class DatabaseObject : IEnumerable<KeyValuePair<string, object>>
	{
		readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		public string Table { get; internal set; }
		public string Key { get; internal set; }
		public bool ExistsInDatabase { get; internal set; }

		public DatabaseObject Set(string property, object value)
		{
			_properties[property] = value;
			return this;
		}

		public bool Contains(string property)
		{
			return _properties.ContainsKey(property);
		}

		public string GetString(string property)
		{
			return (string)_properties[property];
		}

		public string GetString(string property, string defaultValue)
		{
			return Contains(property) ? GetString(property) : defaultValue;
		}

		public bool GetBool(string property, bool defaultValue)
		{
			return Contains(property) ? (bool)_properties[property] : defaultValue;
		}

		public float GetFloat(string property, float defaultValue)
		{
			return Contains(property) ? Convert.ToSingle(_properties[property], CultureInfo.InvariantCulture) : defaultValue;
		}

		public long GetLong(string property, long defaultValue)
		{
			return Contains(property) ? Convert.ToInt64(_properties[property], CultureInfo.InvariantCulture) : defaultValue;
		}

		public DatabaseObject Remove(string property)
		{
			_properties.Remove(property);
			return this;
		}

		public void Clear()
		{
			_properties.Clear();
		}

		public DatabaseObject GetObject(string property)
		{
			object value;
			return _properties.TryGetValue(property, out value) ? value as DatabaseObject : null;
		}

		public int GetInt(string property)
		{
			return Convert.ToInt32(_properties[property], CultureInfo.InvariantCulture);
		}

		public int GetInt(string property, int defaultValue)
		{
			return Contains(property) ? GetInt(property) : defaultValue;
		}

		/// <summary>
		/// Takes the other record's properties in place of its own.
		/// </summary>
		public void Store(DatabaseObject other)
		{
			_properties.Clear();
			foreach (KeyValuePair<string, object> property in other.Copy()._properties)
			{
				_properties[property.Key] = property.Value;
			}
		}

		internal object Get(string property)
		{
			return _properties[property];
		}

		internal DatabaseObject Copy()
		{
			DatabaseObject copy = new DatabaseObject { Table = Table, Key = Key, ExistsInDatabase = ExistsInDatabase };
			foreach (KeyValuePair<string, object> property in _properties)
			{
				DatabaseObject child = property.Value as DatabaseObject;
				copy._properties[property.Key] = child != null ? child.Copy() : property.Value;
			}
			return copy;
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return _properties.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
