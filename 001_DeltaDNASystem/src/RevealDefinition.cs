/// <summary>
/// The card has a reveal when it is first found.
/// </summary>
public class RevealDefinition : EntityPluginDefinition< RevealDefinition >
{
}
