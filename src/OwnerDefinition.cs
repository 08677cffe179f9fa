/// <summary>
/// The side and player that own the entity.
/// </summary>
public class OwnerDefinition : EntityPluginDefinition< OwnerDefinition >
{
}
