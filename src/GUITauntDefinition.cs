/// <summary>
/// The taunts that a unit's card may show. No card of the data has any.
/// </summary>
public class GUITauntDefinition : EntityPluginDefinition< GUITauntDefinition >
{
}
