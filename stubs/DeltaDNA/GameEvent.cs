// Stand-in for the DeltaDNA analytics SDK: an event with its parameters, in the order they were
// added; adding a parameter again replaces its value.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DeltaDNA
{
	public class GameEvent
	{
		readonly List<KeyValuePair<string, object>> _parameters = new List<KeyValuePair<string, object>>();

		public GameEvent(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public GameEvent AddParam(string key, object value)
		{
			_parameters.RemoveAll(parameter => parameter.Key == key);
			_parameters.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}


		public override string ToString()
		{
			StringBuilder text = new StringBuilder(Name);
			foreach (KeyValuePair<string, object> parameter in _parameters)
			{
				text.Append(' ').Append(parameter.Key).Append('=').Append(Format(parameter.Value));
			}
			return text.ToString();
		}

		static string Format(object value)
		{
			List<string> entries = new List<string>();
			IDictionary<string, object> map = value as IDictionary<string, object>;
			if (map != null)
			{
				foreach (KeyValuePair<string, object> entry in map)
				{
					entries.Add(entry.Key + ":" + Format(entry.Value));
				}
				return "{" + string.Join(",", entries) + "}";
			}
			if (value is System.Collections.IEnumerable && !(value is string))
			{
				foreach (object item in (System.Collections.IEnumerable)value)
				{
					entries.Add(Format(item));
				}
				return "[" + string.Join(",", entries) + "]";
			}
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
