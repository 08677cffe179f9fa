using System;

/// <summary>
/// A card that is released at ReleaseDate. Until then it is time-locked; the date may be shown,
/// hidden, or left unknown on purpose.
/// </summary>
public class ReleaseDateDefinition : EntityPluginDefinition< ReleaseDateDefinition >
{
	public DateTime ReleaseDate;
	public bool ReleaseDateAnnounced;
	public bool DateUnknownOnPurpose;

	/// <summary>
	/// Whole seconds until the release; zero once released.
	/// </summary>
	public int Countdown
	{
		get { return Math.Max( (int)( ReleaseDate - ServerAPI_Time.Now ).TotalSeconds, 0 ); }
	}
}
