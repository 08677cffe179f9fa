using UnityEngine;

/// <summary>
/// Lookups and settings that apply to a GameObject and everything under it.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// The first object under this one, at any depth, with the given name; null if there is none.
	/// </summary>
	public static GameObject FindInChildren( this GameObject gameObject, string name )
	{
		foreach( Transform child in gameObject.transform )
		{
			if( child.name == name )
			{
				return child.gameObject;
			}
			GameObject found = child.gameObject.FindInChildren( name );
			if( found != null )
			{
				return found;
			}
		}
		return null;
	}

	public static T FindInChildren< T >( this GameObject gameObject ) where T : class
	{
		return gameObject.GetComponentInChildren< T >();
	}

	public static void SetLayer( this GameObject gameObject, int layer )
	{
		gameObject.layer = layer;
		foreach( Transform child in gameObject.transform )
		{
			child.gameObject.SetLayer( layer );
		}
	}

	/// <summary>
	/// The component on this object or the nearest of its parents that has one.
	/// </summary>
	public static T FindInParents< T >( this GameObject gameObject ) where T : class
	{
		return FindInObjectOrParents< T >( gameObject );
	}

	/// <summary>
	/// The component on this object or the nearest of its parents that has one.
	/// </summary>
	public static T FindInObjectOrParents< T >( GameObject gameObject ) where T : class
	{
		for( Transform node = gameObject.transform; node != null; node = node.parent )
		{
			T found = node.gameObject.GetComponent< T >();
			if( found != null )
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The names from the root down to this object, such as "/Hub/Deck/Card".
	/// </summary>
	public static string GetPath( this GameObject gameObject )
	{
		string path = string.Empty;
		for( Transform node = gameObject.transform; node != null; node = node.parent )
		{
			path = "/" + node.name + path;
		}
		return path;
	}
}
