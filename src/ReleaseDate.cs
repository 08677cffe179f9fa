/// <summary>
/// The entity's release date: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class ReleaseDate : EntityPlugin< ReleaseDateDefinition >
{
}
