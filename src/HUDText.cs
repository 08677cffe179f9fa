using System.Collections.Generic;

/// <summary>
/// A floating label in the battle view. Released labels are kept and handed out again.
/// </summary>
public class HUDText
{
	private static readonly List<HUDText> _free = new List<HUDText>();
	public static readonly List<HUDText> Shown = new List<HUDText>();

	public GUIDisplayMappings Mappings;
	public bool Active;
	public FixedVector3 Position;

	public static HUDText Create( GUIDisplayMappings mappings )
	{
		HUDText text = _free.Count > 0 ? _free[_free.Count - 1] : new HUDText();
		_free.Remove( text );
		text.Mappings = mappings;
		Shown.Add( text );
		return text;
	}

	public static void Release( HUDText text )
	{
		text.Active = false;
		text.Mappings = null;
		Shown.Remove( text );
		_free.Add( text );
	}

	public void SetActive( bool active )
	{
		Active = active;
	}

	public void UpdatePosition( FixedVector3 position )
	{
		Position = position;
	}
}
