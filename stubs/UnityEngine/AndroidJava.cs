// Stand-in for the Android Java bridge of the Unity engine (AndroidJavaClass, AndroidJavaObject).
// There is no Java VM here: the objects are those the locale lookup goes through, from the Unity
// player class to the current activity, its application context, resources, configuration and
// locale, whose country is this machine's region. Any other class, field or method is not found:
// null, or the type's default.
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string _name;

		internal AndroidJavaObject(string name)
		{
			_name = name;
		}

		static readonly string[][] _chain =
		{
			new[] { "activity", "getApplicationContext", "context" },
			new[] { "context", "getResources", "resources" },
			new[] { "resources", "getConfiguration", "configuration" },
			new[] { "configuration", "locale", "locale" },
		};

		static object Member(string owner, string member)
		{
			foreach (string[] link in _chain)
			{
				if (link[0] == owner && link[1] == member)
				{
					return new AndroidJavaObject(link[2]);
				}
			}
			if (owner == "locale" && member == "getCountry")
			{
				CultureInfo culture = CultureInfo.CurrentCulture;
				return culture.IsNeutralCulture || culture.Name.Length == 0 ? string.Empty : new RegionInfo(culture.Name).TwoLetterISORegionName;
			}
			return null;
		}

		public T Call<T>(string methodName)
		{
			return Member(_name, methodName) is T result ? result : default(T);
		}

		public T Get<T>(string fieldName)
		{
			return Call<T>(fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string _className;

		public AndroidJavaClass(string className) : base(className)
		{
			_className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			object result = _className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("activity") : null;
			return result is T found ? found : default(T);
		}
	}
}
