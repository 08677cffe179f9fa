/// <summary>
/// A sound from the SoundDefinitions table. The engine's audio is not here, so playing it does
/// nothing.
/// </summary>
public class SoundDefinition
{
	public string Id;

	public void PlayFromBattle( float volume = 1.0f, bool loop = false )
	{
	}
}
