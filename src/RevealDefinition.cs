/// <summary>
/// The card has a reveal when it is first found, with its sound.
/// </summary>
public class RevealDefinition : EntityPluginDefinition< RevealDefinition >
{
	public SoundDefinition RevealSound;
}
