using System;
using System.Linq;

/// <summary>
/// The profanity filter: a text is profane when it holds, in any case, one of the words of the
/// TextFilter data file, a word a line.
/// </summary>
public class TextFilterSystem : Singleton<TextFilterSystem>
{
	private string[] _words;

	public bool HasProfanity( string text )
	{
		if( _words == null )
		{
			string file = Singleton<GameDataManager>.Instance.GetAdditionalFile( "TextFilter" ) ?? string.Empty;
			_words = file.Split( new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries ).Select( word => word.Trim() ).Where( word => word.Length > 0 ).ToArray();
		}
		return _words.Any( word => text.IndexOf( word, StringComparison.OrdinalIgnoreCase ) >= 0 );
	}
}
