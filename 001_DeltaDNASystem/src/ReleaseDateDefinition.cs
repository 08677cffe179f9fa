/// <summary>
/// The card is not released yet.
/// </summary>
public class ReleaseDateDefinition : EntityPluginDefinition< ReleaseDateDefinition >
{
}
