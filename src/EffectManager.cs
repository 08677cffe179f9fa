using System.Collections.Generic;

/// <summary>
/// Particle effects by handle. The renderer is not here, so an effect is only named and counted.
/// </summary>
public class EffectManager : Singleton<EffectManager>
{
	private List<string> _effects = new List<string>();

	/// <summary>
	/// The same name always gives the same handle; no name gives -1.
	/// </summary>
	public int GetEffectHandle( string name )
	{
		if( string.IsNullOrEmpty( name ) )
		{
			return -1;
		}
		int handle = _effects.IndexOf( name );
		if( handle < 0 )
		{
			_effects.Add( name );
			handle = _effects.Count - 1;
		}
		return handle;
	}
}
