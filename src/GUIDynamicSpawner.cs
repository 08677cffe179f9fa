using UnityEngine;

/// <summary>
/// A UI container that holds an entry for each of a list, counted by its count binding: a value
/// "Category.Value" of the UI mappings.
/// </summary>
public class GUIDynamicSpawner : MonoBehaviour
{
	public class CountBinding
	{
		public string Value;

		public int GetValue()
		{
			int dot = Value.IndexOf( '.' );
			return (int)( (UIMappings)UIVariableMappingManager.GetMapping( Value.Substring( 0, dot ) ) ).GetValue( Value.Substring( dot + 1 ) );
		}
	}

	public CountBinding countBinding;
}
