using System.Collections.Generic;

/// <summary>
/// The mappings that the screens find by category name.
/// </summary>
public static class UIVariableMappingManager
{
	private static readonly Dictionary<string, UIObjectInterface> _mappings = new Dictionary<string, UIObjectInterface>();

	public static void RegisterInterfaceMapping( string category, UIObjectInterface mapping )
	{
		_mappings[category] = mapping;
	}

	/// <summary>
	/// Null for a category that nothing registered.
	/// </summary>
	public static UIObjectInterface GetMapping( string category )
	{
		UIObjectInterface mapping;
		return _mappings.TryGetValue( category, out mapping ) ? mapping : null;
	}
}
