/// <summary>
/// A looping sound, named by the sound's id.
/// </summary>
public class LoopingSoundDefinition
{
	public string Id;

	public static LoopingSoundDefinition Parse( string id )
	{
		LoopingSoundDefinition definition = new LoopingSoundDefinition();
		definition.Id = id;
		return definition;
	}
}
