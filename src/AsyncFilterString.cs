using System.Diagnostics;
using System.Threading.Tasks;

/// <summary>
/// A text that the profanity filter checks in the background. The check is complete once the
/// filter has answered, or once the time allowed has run out, in which case it found nothing.
/// </summary>
public class AsyncFilterString
{
	private readonly string _text;
	private Task<bool> _filter;
	private Stopwatch _elapsed;
	private float _timeout;

	private AsyncFilterString( string text )
	{
		_text = text;
	}

	public static explicit operator AsyncFilterString( string text )
	{
		return new AsyncFilterString( text );
	}

	public static implicit operator string( AsyncFilterString text )
	{
		return text._text;
	}

	public int Length
	{
		get { return _text.Length; }
	}

	public void StartFilter( float timeout )
	{
		TextFilterSystem filter = Singleton<TextFilterSystem>.Instance;
		_timeout = timeout;
		_elapsed = Stopwatch.StartNew();
		_filter = Task.Run( () => filter.HasProfanity( _text ) );
	}

	public bool FilterComplete
	{
		get { return _filter == null || _filter.IsCompleted || _elapsed.Elapsed.TotalSeconds > _timeout; }
	}

	public bool HadProfanity
	{
		get { return _filter != null && _filter.IsCompleted && _filter.Result; }
	}
}
