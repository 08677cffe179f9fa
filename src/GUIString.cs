using System;
using System.Globalization;

/// <summary>
/// Text for the screens, from the UICode string table, and number and time formats.
/// </summary>
public static class GUIString
{
	private static readonly int _sUICode = StringUID.GenerateUID( "UICode" );

	public static string GetString( int id )
	{
		return Singleton<LocalisationManager>.Instance.GetTable( _sUICode ).GetString( id );
	}

	public static string FormatString( int id, string value )
	{
		return string.Format( GetString( id ), value );
	}

	public static string FormatString( int id, string value1, string value2 )
	{
		return string.Format( GetString( id ), value1, value2 );
	}

	/// <summary>
	/// Thousands are separated by commas: 12345 gives "12,345".
	/// </summary>
	public static string CommaDelimit( int value )
	{
		return value.ToString( "N0", CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// The largest two units: 3725 seconds give "1h 2m", 125 give "2m 5s".
	/// </summary>
	public static string GetFormattedTime( int seconds )
	{
		TimeSpan time = TimeSpan.FromSeconds( Math.Max( seconds, 0 ) );
		if( time.TotalDays >= 1 )
		{
			return (int)time.TotalDays + "d " + time.Hours + "h";
		}
		if( time.TotalHours >= 1 )
		{
			return time.Hours + "h " + time.Minutes + "m";
		}
		return time.Minutes + "m " + time.Seconds + "s";
	}
}
