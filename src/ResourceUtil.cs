using UnityEngine;

/// <summary>
/// Loads an asset from Resources. The game's art is not in this repository, so a missing asset
/// comes back as a blank placeholder object of that name, kept inactive like a prefab.
/// </summary>
public static class ResourceUtil
{
	public static Object Load( string path )
	{
		Object asset = Resources.Load( path );
		if( asset == null )
		{
			GameObject placeholder = new GameObject( path );
			placeholder.SetActive( false );
			asset = placeholder;
		}
		return asset;
	}
}
