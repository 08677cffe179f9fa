/// <summary>
/// The entity starts hidden in camo.
/// </summary>
public class CamoDefinition : EntityPluginDefinition< CamoDefinition >
{
}
